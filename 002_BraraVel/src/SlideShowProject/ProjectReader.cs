/*
 * Turns a slide-show project XML document into a SlideProject object graph, including live
 * Silverlight UI elements for the components placed on slides. Both public entry points only
 * produce an XDocument and hand it to CreateSlideProject. That method walks the SlideShow element
 * in a fixed order: each slide item, the synchronized sound list, the project-wide properties and
 * the global component list. Small reader methods each take one element and return or fill a
 * properties object, mostly falling back to defaults when an element or attribute is absent.
 * String codes from the file are mapped to enum or numeric values through static TypeConverter
 * tables and a class-name-to-factory dictionary, all built in the static constructor before any
 * reader can run.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using BraraVel;
using SlideShowUtils;
using System.Collections.Generic;

namespace SlideShowProject
{
    /// <summary>
    /// All members are static; the only state is the set of lookup tables filled by the static
    /// constructor and only read afterwards.
    /// </summary>
    internal class ProjectReader
    {
        #region Поддержка создания компонентов

        /// <summary>
        /// Shared signature of every component factory: it receives the component's
        /// ComponentProperties element (null when that child is missing) and the design window size
        /// used to turn saved coordinates into margins.
        /// </summary>
        delegate FrameworkElement ComponentCreator(XElement ComponentPropertiesElement, Size DesignWindowSize);

        /// <summary>
        /// Maps the ComponentClassName attribute of a saved component to its factory;
        /// ReadComponentList skips any class name not in this table, so a new component type needs
        /// both a creator method and a registration in the static constructor.
        /// </summary>
        private static Dictionary<string, ComponentCreator> ComponentCreatorDictionary;

        #endregion Поддержка создания компонентов

        #region Слайд-шоу

        /// <summary>
        /// Parses the whole project from XML text; XDocument.Parse throws an XmlException on
        /// malformed input before any project object is built.
        /// </summary>
        public static SlideProject CreateProjectFromString(string ProjectString)
        {
            var doc = XDocument.Parse(ProjectString);
            return CreateSlideProject(doc);
        }

        /// <summary>
        /// Same as the string version, but XDocument.Load reads from a path or URI, so I/O and XML
        /// errors propagate to the caller.
        /// </summary>
        public static SlideProject CreateProjectFromFile(string ProjectFilePath)
        {
            var doc = XDocument.Load(ProjectFilePath);
            return CreateSlideProject(doc);
        }

        private static SlideProject CreateSlideProject(XDocument Document)
        {
            // Replaces the declaration on the in-memory document only; parsing has already
            // finished, so this does not change how any data below is read.
            Document.Declaration = new XDeclaration("1.0", "utf-8", "yes");

            var Project = new SlideProject();
            var Root = Document.Root;

            // Slides sit two Items levels below SlideShow; every child element there, whatever its
            // name, is treated as one slide in document order.
            var ItemsNode = Root.Element("SlideShow").Element("Items").Element("Items");
            foreach (XElement ItemNode in ItemsNode.Elements())
            {
                // The item is obtained from the project and then filled in place; this loop never
                // adds it to a collection itself.
                var SlideItem = Project.CreateSlideItem();

                // FilePath and Caption are copied as raw strings, with no Utils.FixPath applied,
                // unlike image, video and picture-background paths.
                SlideItem.ImageFilePath = ItemNode.GetAttr("FilePath");
                SlideItem.Caption = ItemNode.GetAttr("Caption");

                XElement SlidePropertiesNode = ItemNode.Element("SlideProperties");
                SlideItem.SlideProperties = ReadSlideProperties(SlidePropertiesNode);

                XElement ComponentListNode = ItemNode.Element("ComponentList");
                // A slide without a ComponentList element still gets an empty list rather than
                // null, because ReadComponentList returns an empty list for a null element.
                SlideItem.ComponentList = ReadComponentList(ComponentListNode);
            }

            XElement SyncSoundPropertiesNode = Root.Element("SlideShow").Element("SyncSoundProperties");
            // The synchronized sound list is read after all slides, then project properties, then
            // the global components; none of these steps depends on the others.
            Project.SyncSoundProperties = ReadSoundProperties(SyncSoundPropertiesNode);

            XElement ProjectPropertiesNode = Root.Element("SlideShow").Element("ProjectProperties");
            Project.ProjectProperties = ReadProjectProperties(ProjectPropertiesNode);

            XElement GlobalComponentListNode = Root.Element("SlideShow").Element("GlobalComponentList");
            // The global list uses the same reader as per-slide lists, so it is empty when
            // GlobalComponentList is missing.
            Project.GlobalComponentList= ReadComponentList(GlobalComponentListNode);

            return Project;
        }

        /// <summary>
        /// Builds one UI element per recognized component in document order, and returns an empty
        /// list when the element or its Items child is absent, so callers never receive null.
        /// </summary>
        private static FrameworkElementList ReadComponentList(XElement ComponentListElement)
        {
            var Result = new FrameworkElementList();

            if (ComponentListElement != null)
            {
                // Saved coordinates are relative to the window the project was designed in;
                // 1024×768 is the fallback when DesignWindowSize is missing or unparsable, and
                // ProcessComponentLocation needs this size to convert centre-, right- and
                // bottom-relative positions.
                Size DefaultDesignWindowSize = new Size(1024, 768);
                Size DesignWindowSize = Parsers.ParseSize(ComponentListElement.GetAttr("DesignWindowSize"), DefaultDesignWindowSize);

                XElement ComponentsItemsNode = ComponentListElement.Element("Items");
                if (ComponentsItemsNode != null)
                {
                    foreach (XElement ComponentNode in ComponentsItemsNode.Elements())
                    {
                        string ComponentClassName = ComponentNode.GetAttr("ComponentClassName");
                        ComponentCreator ComponentCreator = null;
                        // Unknown class names and registered-but-null creators are both skipped
                        // without error, so an unsupported component drops out of the slide
                        // instead of failing the whole load.
                        if (ComponentCreatorDictionary.TryGetValue(ComponentClassName, out ComponentCreator))
                            if (ComponentCreator != null)
                            {
                                // The ComponentProperties child is passed on as found; each
                                // creator reads all its attributes from it.
                                var ComponentPropertiesNode = ComponentNode.Element("ComponentProperties");
                                FrameworkElement Element = ComponentCreator(ComponentPropertiesNode, DesignWindowSize);
                                Result.Add(Element);
                            }
                    }
                }
            }

            return Result;
        }

        #region Создатели компонентов

        // Работать с Border проще, чем отдельно с Label и HyperButton. Какие бы значения свойств Label не ставишь, а текст
        // не выводится (даже если Label вложен в Border - там изо всех сил пытаешься нарисовать границу и не рисуешь 
        // текст. Приходится делать, как и в случае TSlideLabel - основу составляет Border, а содержимое - Label
        // или HyperlinkButton.
        private static FrameworkElement SlideLinkLabelCreator(XElement ComponentPropertiesElement, Size DesignWindowSize)
        {
            // The hyperlink carries text, link, font size, colour and shadow; the Border built
            // below carries the shape and the position.
            var Hyperlink = new HyperlinkButton();
            Hyperlink.Content = ComponentPropertiesElement.GetAttr("Caption");
            // RelativeOrAbsolute accepts both kinds of link; a relative one is then resolved
            // against the URI of the HTML page hosting the application.
            Hyperlink.NavigateUri = new Uri(ComponentPropertiesElement.GetAttr("Link"), UriKind.RelativeOrAbsolute);
            if (!Hyperlink.NavigateUri.IsAbsoluteUri)
                Hyperlink.NavigateUri = new Uri(System.Windows.Browser.HtmlPage.Document.DocumentUri, Hyperlink.NavigateUri);

            // A negative font height in the file becomes positive through the absolute value, so
            // -21 gives a size of 21; 16 is used when Font.Height is missing.
            Hyperlink.FontSize = Math.Abs(Parsers.ParseDouble(ComponentPropertiesElement.GetAttrByPath("Font.Height"), 16.0));
            Hyperlink.Foreground = new SolidColorBrush(Parsers.ParseColor(ComponentPropertiesElement.GetAttr("TextColor"), TextProperties.DefaultForeColor));
            var ShadowProperties = ReadShadowProperties(ComponentPropertiesElement.Element("Shadow"));
            Hyperlink.Effect = SlideHelper.CreateDropShadowEffect(ShadowProperties);
            // Keeps the link out of keyboard tab navigation.
            Hyperlink.IsTabStop = false;

            var Border = new Border();
            Border.Child = Hyperlink;

            var ShapeProperties = ReadShapeProperties(ComponentPropertiesElement.Element("Shape"));
            SlideHelper.SetupCaptionBorder(ShapeProperties, Border);
            // Position only: UseSize is false, so the Border sizes itself from its content instead
            // of using the saved Width and Height.
            ProcessComponentLocation(ComponentPropertiesElement, Border, DesignWindowSize, false);

            return Border;
        }

        private static FrameworkElement SlideLabelCreator(XElement ComponentPropertiesElement, Size DesignWindowSize)
        {
            // Shape, shadow, text and wrapping settings are gathered into one CaptionProperties so
            // SlideHelper.CreateCaptionContent can build the whole element in one call.
            var CaptionProperties = new CaptionProperties();

            CaptionProperties.ShapeProperties = ReadShapeProperties(ComponentPropertiesElement.Element("Shape"));
            CaptionProperties.ShadowProperties = ReadShadowProperties(ComponentPropertiesElement.Element("Shadow"));

            CaptionProperties.TextProperties.FontName = ComponentPropertiesElement.GetAttrByPath("Font.Name");
            // Same absolute-value font height rule as the link label, with 16 as the fallback.
            CaptionProperties.TextProperties.FontSize = Math.Abs(Parsers.ParseDouble(ComponentPropertiesElement.GetAttrByPath("Font.Height"), 16.0));
            DelphiFontStyle FontStyle = ParseFontStyle(ComponentPropertiesElement.GetAttrByPath("Font.Style"));
            // The Font.Style set is reduced to two flags: italic selects FontStyles.Italic and
            // bold selects FontWeights.Bold, while underline and strike-out bits are parsed but
            // not used. A set of fsBold and fsItalic gives the value 3, so both tests succeed.
            CaptionProperties.TextProperties.FontStyle = (FontStyle & DelphiFontStyle.fsItalic) != 0 ? FontStyles.Italic : FontStyles.Normal;
            CaptionProperties.TextProperties.FontWeight = (FontStyle & DelphiFontStyle.fsBold) != 0 ? FontWeights.Bold : FontWeights.Normal;
            CaptionProperties.TextProperties.ForeColor = Parsers.ParseColor(ComponentPropertiesElement.GetAttr("TextColor"), TextProperties.DefaultForeColor);

            // WordWrap is stored as the words True or False; NoWrap is passed as the fallback.
            CaptionProperties.TextWrapping = TextWrappingStringConverter.Convert(ComponentPropertiesElement.GetAttr("WordWrap"), TextWrapping.NoWrap);

            string Caption = ComponentPropertiesElement.GetAttr("Caption");
            FrameworkElement CaptionElement = SlideHelper.CreateCaptionContent(Caption, CaptionProperties, 96);

            // Labels keep their own measured size because UseSize stays at its default of false;
            // only margin and alignment come from the file.
            ProcessComponentLocation(ComponentPropertiesElement, CaptionElement, DesignWindowSize);

            return CaptionElement;
        }

        private static FrameworkElement SlideImageBoxCreator(XElement ComponentPropertiesElement, Size DesignWindowSize)
        {
            // The image path sits in the nested attribute ImageFilePath.FilePath, with an empty
            // string as fallback, and goes through Utils.FixPath before becoming a URI.
            string ImageFilePath = Utils.FixPath(ComponentPropertiesElement.GetAttrByPath("ImageFilePath.FilePath", ""));

            var Image = new System.Windows.Controls.Image();
            Image.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(ImageFilePath, UriKind.RelativeOrAbsolute));

            // Unlike labels, images take the saved Width and Height as their explicit size, so the
            // element occupies the box it had at design time.
            ProcessComponentLocation(ComponentPropertiesElement, Image, DesignWindowSize, true);

            return Image;
        }

        private static FrameworkElement SlideVideoBoxCreator(XElement ComponentPropertiesElement, Size DesignWindowSize)
        {
            string VideoFilePath = Utils.FixPath(ComponentPropertiesElement.GetAttrByPath("VideoFilePath.FilePath", ""));

            // Both flags default to false when their attributes are absent.
            bool FillSlideArea = TypeConverters.BoolStringConverter.Convert(ComponentPropertiesElement.GetAttr("FillSlideArea"), false);
            bool StretchVideo = TypeConverters.BoolStringConverter.Convert(ComponentPropertiesElement.GetAttr("StretchVideo"), false);

            var VideoElement = new MediaElement();
            VideoElement.Source = new Uri(VideoFilePath, UriKind.RelativeOrAbsolute);

            // Location and saved size are applied first so that the FillSlideArea branch below can
            // overwrite margin and alignment; reversing the two steps would put the designer
            // position back over the fill settings.
            ProcessComponentLocation(ComponentPropertiesElement, VideoElement, DesignWindowSize, true);

            if (FillSlideArea)
            {
                VideoElement.Margin = new Thickness(0);
                VideoElement.HorizontalAlignment = HorizontalAlignment.Stretch;
                VideoElement.VerticalAlignment = VerticalAlignment.Stretch;
                // With StretchVideo the picture keeps its aspect ratio while covering the area,
                // cropping edges if the ratios differ; without it the video is drawn at its native
                // size.
                VideoElement.Stretch = StretchVideo ? Stretch.UniformToFill : Stretch.None;
            }

            return VideoElement;
        }

        /// <summary>
        /// Converts the designer's absolute Left and Top into a margin measured from the anchor
        /// named by PositionRelation, and sets the element's alignment to that same anchor.
        /// </summary>
        private static void ProcessComponentLocation(XElement ComponentPropertiesElement, FrameworkElement FrameworkElement, Size DesignWindowSize,
            bool UseSize = false)
        {
            // Centre of the design window; for the default 1024×768 this is (512, 384).
            var DesignWindowCenter = new Point(DesignWindowSize.Width / 2.0, DesignWindowSize.Height / 2.0);

            // Coordinates are read as integers and widened to double; missing or unparsable values
            // become 0.
            double Left = Parsers.ParseInt32(ComponentPropertiesElement.GetAttr("Left"), 0);
            double Top = Parsers.ParseInt32(ComponentPropertiesElement.GetAttr("Top"), 0);
            double Width = Parsers.ParseInt32(ComponentPropertiesElement.GetAttr("Width"), 0);
            double Height = Parsers.ParseInt32(ComponentPropertiesElement.GetAttr("Height"), 0);

            // Missing PositionRelation attributes mean top-left anchoring, where Left and Top pass
            // through unchanged.
            HorizontalAlignment HorzPositionRelation =
                HorzPositionRelationStringConverter.Convert(ComponentPropertiesElement.GetAttrByPath("PositionRelation.Horizontal"), HorizontalAlignment.Left);
            VerticalAlignment VertPositionRelation =
                VertPositionRelationStringConverter.Convert(ComponentPropertiesElement.GetAttrByPath("PositionRelation.Vertical"), VerticalAlignment.Top);

            switch (HorzPositionRelation)
            {
                case HorizontalAlignment.Center:
                    // Centre anchor: offset from the window's centre. In a 1024-wide window, Left
                    // 600 gives -(512 - 600) = 88 and Left 400 gives -112.
                    Left = -(DesignWindowCenter.X - Left);
                    break;
                case HorizontalAlignment.Right:
                    // Right anchor: measured back from the right edge, negative when the point
                    // lies inside the window. With width 1024 and Left 900 this gives -(1024 -
                    // 900) = -124.
                    Left = -(DesignWindowSize.Width - Left);
                    break;
            }
            switch (VertPositionRelation)
            {
                case VerticalAlignment.Center:
                    // Same rule vertically: in a 768-high window, Top 300 gives -(384 - 300) =
                    // -84.
                    Top = -(DesignWindowCenter.Y - Top);
                    break;
                case VerticalAlignment.Bottom:
                    // Bottom anchor: Top 700 in a 768-high window gives -(768 - 700) = -68.
                    Top = -(DesignWindowSize.Height - Top);
                    break;
            }

            FrameworkElement.HorizontalAlignment = HorzPositionRelation;
            FrameworkElement.VerticalAlignment = VertPositionRelation;
            // Only the left and top margins are set; right and bottom stay 0 for every anchor, so
            // the computed values alone move the element away from its aligned spot.
            FrameworkElement.Margin = new Thickness(Left, Top, 0, 0);

            // When UseSize is false, the saved Width and Height are read but not used, and the
            // element keeps its own measured size.
            if (UseSize)
            {
                FrameworkElement.Width = Width;
                FrameworkElement.Height = Height;
            }
        }

        #endregion Создатели компонентов

        /// <summary>
        /// Reads one slide's timing, view mode, caption, background and effect settings into a new
        /// SlideProperties. Missing child elements leave in place the objects that the new
        /// SlideProperties was created with.
        /// </summary>
        public static SlideProperties ReadSlideProperties(XElement SlidePropertiesElement)
        {
            var SlideProperties = new SlideProperties();

            SlideProperties.AdvanceType = AdvanceTypeStringConverter.Convert(SlidePropertiesElement.GetAttr("AdvanceType"), AdvanceType.Automatic);
            SlideProperties.PictureViewMode = PictureViewModeStringConverter.Convert(SlidePropertiesElement.GetAttr("PictureViewMode"), PictureViewMode.Fit);
            // Duration is stored in ticks of 100 ns, so 50,000,000 means five seconds;
            // SlideProperties.DefaultDuration applies when the attribute is missing.
            SlideProperties.Duration = TimeSpan.FromTicks(Parsers.ParseInt64(SlidePropertiesElement.GetAttr("DurationTicks"), SlideProperties.DefaultDuration.Ticks));

            // The caption and background readers accept null and return defaults themselves, so
            // these two calls need no null check, unlike the three below.
            SlideProperties.CaptionProperties = ReadCaptionProperties(SlidePropertiesElement.Element("CaptionProperties"));
            SlideProperties.BackgroundProperties = ReadBackgroundProperties(SlidePropertiesElement.Element("BackgroundProperties"));

            XElement PictureAdornmentPropertiesElement = SlidePropertiesElement.Element("PictureAdornmentProperties");
            if (PictureAdornmentPropertiesElement != null)
                ReadPictureAdornmentProperties(SlideProperties.PictureAdornmentProperties, PictureAdornmentPropertiesElement);

            XElement TransitionPropertiesElement = SlidePropertiesElement.Element("TransitionProperties");
            if (TransitionPropertiesElement != null)
                ReadTransitionEffectProperties(SlideProperties.TransitionEffectProperties, TransitionPropertiesElement);

            XElement MotionPropertiesElement = SlidePropertiesElement.Element("MotionProperties");
            if (MotionPropertiesElement != null)
                ReadMotionEffectProperties(SlideProperties.MotionEffectProperties, MotionPropertiesElement);

            return SlideProperties;
        }

        /// <summary>
        /// Reads the repeat and shuffle flags, both defaulting to false, and the playlist of sound
        /// file paths in document order.
        /// </summary>
        private static SoundProperties ReadSoundProperties(XElement SoundPropertiesElement)
        {
            var SoundProperties = new SoundProperties();

            SoundProperties.AutoRepeat = TypeConverters.BoolStringConverter.Convert(SoundPropertiesElement.GetAttr("AutoRepeat"), false);
            SoundProperties.AutoShuffle = TypeConverters.BoolStringConverter.Convert(SoundPropertiesElement.GetAttr("AutoShuffle"), false);

            // PlaylistCollection/Items holds one child per sound; only its FilePath attribute is
            // read.
            XElement SoundListElement = SoundPropertiesElement.Element("PlaylistCollection").Element("Items");
            if (SoundListElement != null)
            {
                foreach (XElement Element in SoundListElement.Elements())
                {
                    // Each SoundItem is given the list it belongs to when constructed, and is then
                    // added to that same list.
                    var SoundItem = new SoundItem(SoundProperties.SoundList);
                    SoundItem.FilePath = Element.GetAttr("FilePath");
                    SoundProperties.SoundList.Add(SoundItem);
                }
            }

            return SoundProperties;
        }

        /// <summary>
        /// Project-wide playback and toolbar settings. These flags default to true, the opposite of
        /// the sound reader, so a project with no attributes repeats, shuffles and shows captions
        /// and toolbar.
        /// </summary>
        private static ProjectProperties ReadProjectProperties(XElement ProjectPropertiesElement)
        {
            var ProjectProperties = new ProjectProperties();

            ProjectProperties.AutoRepeat = TypeConverters.BoolStringConverter.Convert(ProjectPropertiesElement.GetAttr("AutoRepeat"), true);
            ProjectProperties.AutoShuffle = TypeConverters.BoolStringConverter.Convert(ProjectPropertiesElement.GetAttr("AutoShuffle"), true);
            ProjectProperties.ShowCaptions = TypeConverters.BoolStringConverter.Convert(ProjectPropertiesElement.GetAttr("ShowCaptions"), true);
            ProjectProperties.ShowToolbar = TypeConverters.BoolStringConverter.Convert(ProjectPropertiesElement.GetAttr("ShowToolbar"), true);
            // The toolbar defaults to the top-right corner.
            ProjectProperties.ToolbarHorzAlignment = HorzAligmentStringConverter.Convert(ProjectPropertiesElement.GetAttr("ToolbarHorzPosition"), HorizontalAlignment.Right);
            ProjectProperties.ToolbarVertAlignment = VertAligmentStringConverter.Convert(ProjectPropertiesElement.GetAttr("ToolbarVertPosition"), VerticalAlignment.Top);
            // ToolbarCommands holds a set of command names combined into one flags value by
            // ParseFullScreenCommands.
            ProjectProperties.ToolbarCommands = ParseFullScreenCommands(ProjectPropertiesElement.GetAttr("ToolbarCommands"));

            XElement ThumbPanalPropertiesElement = ProjectPropertiesElement.Element("ThumbPanelProperties");
            var ThumbPanelProperties = new ThumbPanelProperties();
            ThumbPanelProperties.ShowThumbPanel = TypeConverters.BoolStringConverter.Convert(ThumbPanalPropertiesElement.GetAttr("ShowThumbPanel"), true);
            // The nav panel flag comes from the attribute NavPanel and defaults to hidden, while
            // the thumb panel defaults to shown.
            ThumbPanelProperties.ShowNavPanel = TypeConverters.BoolStringConverter.Convert(ThumbPanalPropertiesElement.GetAttr("NavPanel"), false);
            ProjectProperties.ThumbPanelProperties = ThumbPanelProperties;

            XElement CommonSlidePropertiesElement = ProjectPropertiesElement.Element("CommonSlideProperties");
            // Only the background is read from CommonSlideProperties. If that element is absent,
            // CommonSlideProperties keeps what the new ProjectProperties started with; if only its
            // BackgroundProperties child is absent, a default background is assigned.
            if (CommonSlidePropertiesElement != null)
            {
                XElement BackgroundPropertiesElement = CommonSlidePropertiesElement.Element("BackgroundProperties");
                ProjectProperties.CommonSlideProperties.BackgroundProperties = ReadBackgroundProperties(BackgroundPropertiesElement);
            }

            return ProjectProperties;
        }

        /// <summary>
        /// Fills an existing TransitionEffectProperties: duration in ticks like slide durations,
        /// effect type falling back to Random, and Path copied as raw text.
        /// </summary>
        private static void ReadTransitionEffectProperties(TransitionEffectProperties Properties, XElement Element)
        {
            Properties.Duration = TimeSpan.FromTicks(Parsers.ParseInt64(Element.GetAttr("DurationTicks"), TransitionEffectProperties.DefaultDuration.Ticks));
            Properties.Type = TransitionEffectTypeStringConverter.Convert(Element.GetAttr("EffectType"), TransitionEffectType.Random);
            Properties.Path = Element.GetAttr("Path");
        }

        /// <summary>
        /// Fills an existing MotionEffectProperties from up to three sources: a single custom item,
        /// a random range between four positions, and a list of items. Each part is read whenever
        /// its element is present, whatever EffectType says.
        /// </summary>
        private static void ReadMotionEffectProperties(MotionEffectProperties Properties, XElement MotionEffectPropertiesElement)
        {
            Properties.EffectType = MotionEffectTypeStringConverter.Convert(MotionEffectPropertiesElement.GetAttr("EffectType"), MotionEffectType.None);

            XElement CustomItemElement = MotionEffectPropertiesElement.Element("CustomItem");
            // CustomItem is replaced only when its element exists; otherwise the existing item
            // stays.
            if (CustomItemElement != null)
                Properties.CustomItem = ReadMotionEffectItem(CustomItemElement);

            XElement RandomRangeElement = MotionEffectPropertiesElement.Element("RandomRange");
            if (RandomRangeElement != null)
            {
                // Each of the four range positions falls back to zoom 1.0 with no pan when its
                // element is missing.
                Properties.RandomRange.StartingFromPosition = ReadMotionEffectPosition(RandomRangeElement.Element("StartingFromPosition"));
                Properties.RandomRange.StartingToPosition = ReadMotionEffectPosition(RandomRangeElement.Element("StartingToPosition"));
                Properties.RandomRange.EndingFromPosition = ReadMotionEffectPosition(RandomRangeElement.Element("EndingFromPosition"));
                Properties.RandomRange.EndingToPosition = ReadMotionEffectPosition(RandomRangeElement.Element("EndingToPosition"));
            }

            XElement EffectListElement = MotionEffectPropertiesElement.Element("EffectCollection").Element("Items");
            if (EffectListElement != null)
            {
                foreach (XElement Element in EffectListElement.Elements())
                    Properties.EffectList.Add(ReadMotionEffectItem(Element));
            }
        }

        /// <summary>
        /// Reads one motion step: duration, duration type, and the start and end positions; a null
        /// element yields an item with the type's own defaults.
        /// </summary>
        private static MotionEffectItem ReadMotionEffectItem(XElement ItemElement)
        {
            var Item = new MotionEffectItem();

            if (ItemElement != null)
            {
                // Motion durations are stored in milliseconds as a double, unlike the tick counts
                // used for slides and transitions; 2500 becomes 2.5 seconds.
                Item.Duration = TimeSpan.FromMilliseconds(Parsers.ParseDouble(ItemElement.GetAttr("Duration"), MotionEffectProperties.DefaultDuration.TotalMilliseconds));
                Item.DurationType = MotionEffectDurationTypeStringConverter.Convert(ItemElement.GetAttr("DurationType"), MotionEffectDurationType.Default);

                Item.StartingPosition = ReadMotionEffectPosition(ItemElement.Element("StartingPosition"));
                Item.EndingPosition = ReadMotionEffectPosition(ItemElement.Element("EndingPosition"));
            }

            return Item;
        }

        /// <summary>
        /// Reads one zoom-and-pan position; a null element yields a position with the type's own
        /// defaults.
        /// </summary>
        private static MotionEffectPosition ReadMotionEffectPosition(XElement PositionElement)
        {
            var Position = new MotionEffectPosition();

            if (PositionElement != null)
            {
                // Percentages become fractions: ZoomPercent 150 gives 1.5 and PanHorzPercent -25
                // gives -0.25; missing values mean zoom 1.0 and no pan.
                Position.Zoom = Parsers.ParseDouble(PositionElement.GetAttr("ZoomPercent"), 100.0) / 100.0;
                Position.PanHorz = Parsers.ParseDouble(PositionElement.GetAttr("PanHorzPercent"), 0.0) / 100.0;
                Position.PanVert = Parsers.ParseDouble(PositionElement.GetAttr("PanVertPercent"), 0.0) / 100.0;
            }

            return Position;
        }

        #region Ридеры отдельных свойств

        /// <summary>
        /// Each style is a separate power of two, so a set of style names can be OR-ed into one
        /// value and each style tested with &amp;.
        /// </summary>
        [Flags]
        enum DelphiFontStyle
        {
            fsNone = 0,
            fsBold = 1,
            fsItalic = 2,
            fsUnderline = 4,
            fsStrikeOut = 8
        }

        /// <summary>
        /// Maps one font style name to its flag; filled in the static constructor.
        /// </summary>
        static TypeConverter<string, DelphiFontStyle> DelphiFontStyleStringConverter;

        /// <summary>
        /// Splits the style set with Parsers.ParseSet and ORs in the flag of each name, converting
        /// every name with fsNone as its fallback. Names that map to fsNone add nothing, and an
        /// empty set gives fsNone.
        /// </summary>
        private static DelphiFontStyle ParseFontStyle(string s)
        {
            var Result = DelphiFontStyle.fsNone;

            string[] SetElements = Parsers.ParseSet(s);
            foreach (var Element in SetElements)
                Result |= DelphiFontStyleStringConverter.Convert(Element, DelphiFontStyle.fsNone);

            return Result;
        }

        /// <summary>
        /// Lookup tables from the string codes stored in project files to runtime values; each is
        /// created and filled in the static constructor and only read afterwards.
        /// </summary>
        private static TypeConverter<string, TransitionEffectType> TransitionEffectTypeStringConverter;
        private static TypeConverter<string, AdvanceType> AdvanceTypeStringConverter;
        private static TypeConverter<string, PictureViewMode> PictureViewModeStringConverter;
        private static TypeConverter<string, MotionEffectType> MotionEffectTypeStringConverter;
        private static TypeConverter<string, MotionEffectDurationType> MotionEffectDurationTypeStringConverter;
        private static TypeConverter<string, FullScreenCommands> FullScreenCommandStringConverter;
        /// <summary>
        /// Maps a gradient fill style to an angle in degrees, which CreateLinearGradientBrush turns
        /// into an end point.
        /// </summary>
        private static TypeConverter<string, double> GradientFillStyleStringConverter;

        /// <summary>
        /// Transparent has no case in ReadBackgroundProperties, so that type ends with no fill
        /// brush.
        /// </summary>
        private enum BackgroundType
        {
            Transparent,
            Color,
            Gradient,
            Picture
        }

        private static TypeConverter<string, BackgroundType> BackgroundTypeStringConverter;

        /// <summary>
        /// Alignment codes for the toolbar and captions, separate from the position-relation codes
        /// below that anchor components.
        /// </summary>
        private static TypeConverter<string, HorizontalAlignment> HorzAligmentStringConverter;
        private static TypeConverter<string, VerticalAlignment> VertAligmentStringConverter;
        private static TypeConverter<string, TextAlignment> TextAligmentStringConverter;
        private static TypeConverter<string, TextWrapping> TextWrappingStringConverter;

        private static TypeConverter<string, HorizontalAlignment> HorzPositionRelationStringConverter;
        private static TypeConverter<string, VerticalAlignment> VertPositionRelationStringConverter;

        /// <summary>
        /// Reads caption placement, text and decoration settings; a null element returns a default
        /// CaptionProperties untouched.
        /// </summary>
        private static CaptionProperties ReadCaptionProperties(XElement CaptionPropertiesElement)
        {
            var CaptionProperties = new CaptionProperties();

            if (CaptionPropertiesElement == null)
                return CaptionProperties;

            // The fallbacks place the caption at the bottom centre, with centred, unwrapped text.
            CaptionProperties.HorzAlignment = HorzAligmentStringConverter.Convert(
                CaptionPropertiesElement.GetAttr("HorzPosition"), HorizontalAlignment.Center);
            CaptionProperties.VertAlignment = VertAligmentStringConverter.Convert(
                CaptionPropertiesElement.GetAttr("VertPosition"), VerticalAlignment.Bottom);
            CaptionProperties.TextAlignment = TextAligmentStringConverter.Convert(
                CaptionPropertiesElement.GetAttr("Alignment"), TextAlignment.Center);
            CaptionProperties.TextWrapping = TextWrappingStringConverter.Convert(
                CaptionPropertiesElement.GetAttr("WordWrap"), TextWrapping.NoWrap);

            // Margins default to 10 on each side; see ReadMargins.
            CaptionProperties.Margin = ReadMargins(CaptionPropertiesElement, 10);

            XElement TextPropertiesElement = CaptionPropertiesElement.Element("TextProperties");
            if (TextPropertiesElement != null)
            {
                // FontName falls back to Tahoma through the GetAttr default, and FontSize is used
                // as stored, without the absolute value taken for component font heights.
                CaptionProperties.TextProperties.FontName = TextPropertiesElement.GetAttr("FontName", "Tahoma");
                CaptionProperties.TextProperties.FontSize = Parsers.ParseDouble(TextPropertiesElement.GetAttr("FontSize"), 16.0);

                // Same bold and italic reduction as in SlideLabelCreator.
                var FontStyle = ParseFontStyle(TextPropertiesElement.GetAttr("FontStyle"));
                CaptionProperties.TextProperties.FontStyle = (FontStyle & DelphiFontStyle.fsItalic) != 0 ?
                    FontStyles.Italic : FontStyles.Normal;
                CaptionProperties.TextProperties.FontWeight = (FontStyle & DelphiFontStyle.fsBold) != 0 ?
                    FontWeights.Bold : FontWeights.Normal;
                CaptionProperties.TextProperties.ForeColor = Parsers.ParseColor(TextPropertiesElement.GetAttr("ForeColor"), TextProperties.DefaultForeColor);
            }

            // Caption children are named ShadowProperties and ShapeProperties, whereas components
            // use Shadow and Shape; the same readers serve both.
            CaptionProperties.ShadowProperties = ReadShadowProperties(CaptionPropertiesElement.Element("ShadowProperties"));
            CaptionProperties.ShapeProperties = ReadShapeProperties(CaptionPropertiesElement.Element("ShapeProperties"));

            return CaptionProperties;
        }

        /// <summary>
        /// A null element gives a default ShadowProperties. Otherwise the shadow is off unless
        /// DropShadow says so, with depth 3, direction 315 degrees and the class's default colour
        /// as fallbacks.
        /// </summary>
        private static ShadowProperties ReadShadowProperties(XElement Element)
        {
            var ShadowProperties = new ShadowProperties();

            if (Element != null)
            {
                ShadowProperties.DropShadow = TypeConverters.BoolStringConverter.Convert(Element.GetAttr("DropShadow"), false);
                ShadowProperties.Depth = Parsers.ParseDouble(Element.GetAttr("Depth"), 3.0);
                ShadowProperties.Direction = Parsers.ParseDouble(Element.GetAttr("Direction"), 315.0);
                ShadowProperties.Color = Parsers.ParseColor(Element.GetAttr("Color"), SlideShowProject.ShadowProperties.DefaultColor);
            }

            return ShadowProperties;
        }

        /// <summary>
        /// With the element present, shape drawing is on, line thickness is 0 and the corner radius
        /// is 5 unless stated. Each brush is replaced only when its sub-element exists, so a
        /// missing one keeps the brush the new ShapeProperties was created with.
        /// </summary>
        private static ShapeProperties ReadShapeProperties(XElement Element)
        {
            var ShapeProperties = new ShapeProperties();

            if (Element != null)
            {
                ShapeProperties.DrawShape = TypeConverters.BoolStringConverter.Convert(Element.GetAttr("DrawShape"), true);
                ShapeProperties.LineThickness = Parsers.ParseDouble(Element.GetAttr("LineThickness"), 0.0);
                ShapeProperties.CornerRadius = Parsers.ParseDouble(Element.GetAttr("RoundedRectangleRadius"), 5.0);

                XElement FillVrushPropertiesElement = Element.Element("FillBrushProperties");
                if (FillVrushPropertiesElement != null)
                {
                    Color Color = Parsers.ParseColor(FillVrushPropertiesElement.GetAttr("SolidColor"), SlideShowProject.ShapeProperties.DefaultFillColor);
                    ShapeProperties.FillBrush = new SolidColorBrush(Color);
                }

                XElement LineBrushPropertiesElement = Element.Element("LineBrushProperties");
                if (LineBrushPropertiesElement != null)
                {
                    Color Color = Parsers.ParseColor(LineBrushPropertiesElement.GetAttr("SolidColor"), SlideShowProject.ShapeProperties.DefaultLineColor);
                    ShapeProperties.LineBrush = new SolidColorBrush(Color);
                }
            }

            return ShapeProperties;
        }
        
        /// <summary>
        /// Converts degrees to radians and returns the point on the unit circle at that angle. 0
        /// gives (1, 0) and 90 gives about (0, 1); with the brush's default start point (0, 0)
        /// these run the gradient left to right and top to bottom.
        /// </summary>
        static Point EndPointFromAngle(double angle)
        {
            // Degrees times π/180: 90 becomes about 1.5708 radians.
            angle = angle * (1.0 / 180.0) * Math.PI;
            return new Point(Math.Cos(angle), Math.Sin(angle));
        }

        private static GradientStop CreateGradientStop(Color Color, double Offset)
        {
            var Stop = new GradientStop();
            Stop.Color = Color;
            Stop.Offset = Offset;
            return Stop;
        }

        /// <summary>
        /// Two-stop gradient: the start colour sits at offset 0 and the end colour at offset 1,
        /// along the direction given by the angle.
        /// </summary>
        private static LinearGradientBrush CreateLinearGradientBrush(Color startColor, Color endColor, double angle)
        {
            var Brush = new LinearGradientBrush();
            Brush.EndPoint = EndPointFromAngle(angle);
            Brush.GradientStops.Add(CreateGradientStop(startColor, 0));
            Brush.GradientStops.Add(CreateGradientStop(endColor, 1));
            return Brush;
        }

        /// <summary>
        /// A null element returns a fresh BackgroundProperties with its own defaults. Otherwise the
        /// brush is chosen by BackgroundType, which falls back to a solid colour.
        /// </summary>
        public static BackgroundProperties ReadBackgroundProperties(XElement BackgroundPropertiesElement)
        {
            var BackgroundProperties = new BackgroundProperties();

            if (BackgroundPropertiesElement == null)
                return BackgroundProperties;

            // Cleared first so that Transparent, which has no case below, leaves no brush at all
            // instead of the default one.
            BackgroundProperties.FillBrush = null;

            BackgroundType BackgroundType = BackgroundTypeStringConverter.Convert(
                BackgroundPropertiesElement.GetAttr("BackgroundType"), BackgroundType.Color);

            switch (BackgroundType)
            {
                case BackgroundType.Color:
                    Color FillColor = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("SolidBackColor"), BackgroundProperties.DefaultFillColor);
                    BackgroundProperties.FillBrush = new SolidColorBrush(FillColor);
                    break;

                case BackgroundType.Gradient:
                    Color StartColor = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("GradientBeginColor"), BackgroundProperties.DefaultGradientBeginColor);
                    Color EndColor = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("GradientEndColor"), BackgroundProperties.DefaultGradientEndColor);
                    // gfHorz gives 0 degrees and gfVert 90 degrees; any other or missing style
                    // uses BackgroundProperties.DefaultGradientAngle.
                    double angle = GradientFillStyleStringConverter.Convert(
                        BackgroundPropertiesElement.GetAttr("GradientFillStyle"), BackgroundProperties.DefaultGradientAngle);
                    BackgroundProperties.FillBrush = CreateLinearGradientBrush(StartColor, EndColor, angle);
                    break;

                case BackgroundType.Picture:
                    PictureViewMode ViewMode = PictureViewModeStringConverter.Convert(
                        BackgroundPropertiesElement.GetAttr("PictureViewMode"), PictureViewMode.Stretch);

                    var PictureBrush = new ImageBrush();
                    // UniformToFill is only the starting value; each of the four view modes below
                    // sets its own stretch, so it remains only for a mode not listed.
                    PictureBrush.Stretch = Stretch.UniformToFill;
                    switch (ViewMode)
                    {
                        // Tile and Fit both map to Stretch.None, which draws the picture at its
                        // natural size.
                        case PictureViewMode.Tile:
                            PictureBrush.Stretch = Stretch.None;
                            break;

                        case PictureViewMode.Fit:
                            PictureBrush.Stretch = Stretch.None;
                            break;

                        // Stretch maps to Uniform, which keeps the aspect ratio inside the area,
                        // while CropToFill covers the area and crops.
                        case PictureViewMode.Stretch:
                            PictureBrush.Stretch = Stretch.Uniform;
                            break;

                        case PictureViewMode.CropToFill:
                            PictureBrush.Stretch = Stretch.UniformToFill;
                            break;
                    }
                    string PictureFilePath = BackgroundPropertiesElement.GetAttr("PictureFilePath");
                    // A picture background without a file path falls back to a solid brush from
                    // SolidBackColor, the same as the Color case.
                    if (PictureFilePath != "")
                    {
                        var Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(Utils.FixPath(PictureFilePath), UriKind.RelativeOrAbsolute));
                        PictureBrush.ImageSource = Image;
                        // Anchoring the image to the top-left corner means any overflow is cut at
                        // the right and bottom.
                        PictureBrush.AlignmentX = AlignmentX.Left;
                        PictureBrush.AlignmentY = AlignmentY.Top;
                        BackgroundProperties.FillBrush = PictureBrush;
                    }
                    else
                    {
                        Color FillColor1 = Parsers.ParseColor(BackgroundPropertiesElement.GetAttr("SolidBackColor"), BackgroundProperties.DefaultFillColor);
                        BackgroundProperties.FillBrush = new SolidColorBrush(FillColor1);
                    }
                    break;
            }

            return BackgroundProperties;
        }

        /// <summary>
        /// Fills an existing PictureAdornmentProperties with the margin, border, padding and shadow
        /// placed around the slide picture.
        /// </summary>
        private static void ReadPictureAdornmentProperties(PictureAdornmentProperties PictureAdornmentProperties, XElement Element)
        {
            bool UseMargins = TypeConverters.BoolStringConverter.Convert(Element.GetAttr("UseMargins"), false);
            // Margins from the Margins child are used only when UseMargins is true; otherwise they
            // are zero even if a Margins element is present.
            if (UseMargins)
                PictureAdornmentProperties.Margin = ReadMargins(Element, 10);
            else
                PictureAdornmentProperties.Margin = new Thickness(0);

            Color BorderColor = Parsers.ParseColor(Element.GetAttr("BorderColor"), SlideShowProject.PictureAdornmentProperties.DefaultBorderColor);
            PictureAdornmentProperties.BorderBrush = new SolidColorBrush(BorderColor);
            // One thickness applies to all four sides, so BorderThickness 2 gives a 2-unit border
            // everywhere; 1 is the fallback.
            double BorderThickness = Parsers.ParseDouble(Element.GetAttr("BorderThickness"), 1.0);
            PictureAdornmentProperties.BorderThickness = new Thickness(BorderThickness);

            Color PaddingColor = Parsers.ParseColor(Element.GetAttr("PaddingColor"), SlideShowProject.PictureAdornmentProperties.DefaultPaddingColor);
            PictureAdornmentProperties.PaddingBrush = new SolidColorBrush(PaddingColor);
            // Padding defaults to 20 on each side.
            double PaddingThickness = Parsers.ParseDouble(Element.GetAttr("PaddingThickness"), 20.0);
            PictureAdornmentProperties.Padding = new Thickness(PaddingThickness);

            var ShadowPropertiesElement = Element.Element("ShadowProperties");
            if (ShadowPropertiesElement != null)
            {
                // Совместимость с Delphi: раньше не было включения и выключения тени.
                PictureAdornmentProperties.ShadowProperties.DropShadow = TypeConverters.BoolStringConverter.Convert(
                    ShadowPropertiesElement.GetAttr("DropShadow"), false);
                // This shadow reads the attribute names Distance and BlurSize rather than Depth,
                // and its direction is fixed at 315 degrees instead of being read; a missing
                // ShadowProperties element leaves the existing shadow settings as they are.
                PictureAdornmentProperties.ShadowProperties.Depth = Parsers.ParseDouble(ShadowPropertiesElement.GetAttr("Distance"), 3.0);
                PictureAdornmentProperties.ShadowProperties.Direction = 315.0;
                PictureAdornmentProperties.ShadowProperties.Color = Parsers.ParseColor(ShadowPropertiesElement.GetAttr("Color"), SlideShowProject.ShadowProperties.DefaultColor);
                PictureAdornmentProperties.ShadowProperties.BlurRadius = Parsers.ParseDouble(ShadowPropertiesElement.GetAttr("BlurSize"), 5.0);
            }
        }

        /// <summary>
        /// Starts from a uniform margin and overrides each side found in the Margins child. With a
        /// default of 10 and only Left 5 present, the result is (5, 10, 10, 10); with no Margins
        /// element it is 10 on every side.
        /// </summary>
        private static Thickness ReadMargins(XElement ParentElement, double DefaultMarginSize)
        {
            var Margin = new Thickness(DefaultMarginSize);

            XElement MarginsElement = ParentElement.Element("Margins");
            if (MarginsElement != null)
            {
                Margin.Left = Parsers.ParseDouble(MarginsElement.GetAttr("Left"), DefaultMarginSize);
                Margin.Top = Parsers.ParseDouble(MarginsElement.GetAttr("Top"), DefaultMarginSize);
                Margin.Right = Parsers.ParseDouble(MarginsElement.GetAttr("Right"), DefaultMarginSize);
                Margin.Bottom = Parsers.ParseDouble(MarginsElement.GetAttr("Bottom"), DefaultMarginSize);
            }

            return Margin;
        }

        /// <summary>
        /// Same pattern as ParseFontStyle for toolbar commands: every name in the set is OR-ed in,
        /// with fcNone as the fallback for each, so fcNext and fcPrev together set both flags.
        /// </summary>
        private static FullScreenCommands ParseFullScreenCommands(string s)
        {
            var Result = FullScreenCommands.fcNone;

            string[] SetElements = Parsers.ParseSet(s);
            foreach (var Element in SetElements)
                Result |= FullScreenCommandStringConverter.Convert(Element, FullScreenCommands.fcNone);

            return Result;
        }

        #endregion Ридеры отдельных свойств

        /// <summary>
        /// Runs once before the first use of any ProjectReader member, so every table is ready
        /// before a project is read. The keys are the exact codes written in project files, so a
        /// new component type or enum value needs its code added here.
        /// </summary>
        static ProjectReader()
        {
            // The four component class names that ReadComponentList can turn into elements; every
            // other class name is skipped.
            ComponentCreatorDictionary = new Dictionary<string, ComponentCreator>() { 
                { "TSlideLinkLabel", SlideLinkLabelCreator },
                { "TSlideLabel", SlideLabelCreator },
                { "TSlideImageBox", SlideImageBoxCreator },
                { "TSlideVideoBox", SlideVideoBoxCreator },
            };

            TransitionEffectTypeStringConverter = new TypeConverter<string, TransitionEffectType>();
            TransitionEffectTypeStringConverter.Add("tetNone", TransitionEffectType.None);
            TransitionEffectTypeStringConverter.Add("tetCustom", TransitionEffectType.Custom);
            TransitionEffectTypeStringConverter.Add("tetRandom", TransitionEffectType.Random);

            AdvanceTypeStringConverter = new TypeConverter<string, AdvanceType>();
            AdvanceTypeStringConverter.Add("atAutomatic", AdvanceType.Automatic);
            AdvanceTypeStringConverter.Add("atManual", AdvanceType.Manual);

            PictureViewModeStringConverter = new TypeConverter<string, PictureViewMode>();
            PictureViewModeStringConverter.Add("vmFit", PictureViewMode.Fit);
            PictureViewModeStringConverter.Add("vmStretch", PictureViewMode.Stretch);
            PictureViewModeStringConverter.Add("vmCropToFill", PictureViewMode.CropToFill);
            PictureViewModeStringConverter.Add("vmTile", PictureViewMode.Tile);

            MotionEffectTypeStringConverter = new TypeConverter<string, MotionEffectType>();
            MotionEffectTypeStringConverter.Add("metNone", MotionEffectType.None);
            MotionEffectTypeStringConverter.Add("metCustom", MotionEffectType.Custom);
            MotionEffectTypeStringConverter.Add("metList", MotionEffectType.List);
            MotionEffectTypeStringConverter.Add("metRandomRange", MotionEffectType.RandomRange);

            MotionEffectDurationTypeStringConverter = new TypeConverter<string, MotionEffectDurationType>();
            MotionEffectDurationTypeStringConverter.Add("mdtDefault", MotionEffectDurationType.Default);
            MotionEffectDurationTypeStringConverter.Add("mdtCustom", MotionEffectDurationType.Custom);

            DelphiFontStyleStringConverter = new TypeConverter<string, DelphiFontStyle>();
            DelphiFontStyleStringConverter.Add("fsBold", DelphiFontStyle.fsBold);
            DelphiFontStyleStringConverter.Add("fsItalic", DelphiFontStyle.fsItalic);
            DelphiFontStyleStringConverter.Add("fsUnderline", DelphiFontStyle.fsUnderline);
            DelphiFontStyleStringConverter.Add("fsStrikeOut", DelphiFontStyle.fsStrikeOut);

            FullScreenCommandStringConverter = new TypeConverter<string,FullScreenCommands>();
            FullScreenCommandStringConverter.Add("fcNext", FullScreenCommands.fcNext);
            FullScreenCommandStringConverter.Add("fcPrev", FullScreenCommands.fcPrev);
            FullScreenCommandStringConverter.Add("fcFirstSlide", FullScreenCommands.fcFirstSlide);
            FullScreenCommandStringConverter.Add("fcLastSlide", FullScreenCommands.fcLastSlide);
            FullScreenCommandStringConverter.Add("fcPause", FullScreenCommands.fcPause);
            FullScreenCommandStringConverter.Add("fcGoto", FullScreenCommands.fcGoto);
            FullScreenCommandStringConverter.Add("fcCopy", FullScreenCommands.fcCopy);
            FullScreenCommandStringConverter.Add("fcSave", FullScreenCommands.fcSave);
            FullScreenCommandStringConverter.Add("fcPrint", FullScreenCommands.fcPrint);
            FullScreenCommandStringConverter.Add("fcRotate", FullScreenCommands.fcRotate); 
            FullScreenCommandStringConverter.Add("fcFitImage", FullScreenCommands.fcFitImage);
            FullScreenCommandStringConverter.Add("fcStretchImage", FullScreenCommands.fcStretchImage);
            FullScreenCommandStringConverter.Add("fcShowInfo", FullScreenCommands.fcShowInfo);
            FullScreenCommandStringConverter.Add("fcShowCaptions", FullScreenCommands.fcShowCaptions);
            FullScreenCommandStringConverter.Add("fcMute", FullScreenCommands.fcMute);
            FullScreenCommandStringConverter.Add("fcVolume", FullScreenCommands.fcVolume);
            FullScreenCommandStringConverter.Add("fcClose", FullScreenCommands.fcClose);

            GradientFillStyleStringConverter = new TypeConverter<string, double>();
            // Only horizontal and vertical fill styles have angles here; every other style falls
            // back to the default angle.
            GradientFillStyleStringConverter.Add("gfHorz", 0.0);
            GradientFillStyleStringConverter.Add("gfVert", 90.0);

            BackgroundTypeStringConverter = new TypeConverter<string, BackgroundType>();
            BackgroundTypeStringConverter.Add("btTransparent", BackgroundType.Transparent);
            BackgroundTypeStringConverter.Add("btColor", BackgroundType.Color);
            BackgroundTypeStringConverter.Add("btGradient", BackgroundType.Gradient);
            BackgroundTypeStringConverter.Add("btPicture", BackgroundType.Picture);

            HorzAligmentStringConverter = new TypeConverter<string, HorizontalAlignment>();
            HorzAligmentStringConverter.Add("hpLeft", HorizontalAlignment.Left);
            HorzAligmentStringConverter.Add("hpCenter", HorizontalAlignment.Center);
            HorzAligmentStringConverter.Add("hpRight", HorizontalAlignment.Right);

            VertAligmentStringConverter = new TypeConverter<string, VerticalAlignment>();
            VertAligmentStringConverter.Add("vpTop", VerticalAlignment.Top);
            VertAligmentStringConverter.Add("vpCenter", VerticalAlignment.Center);
            VertAligmentStringConverter.Add("vpBottom", VerticalAlignment.Bottom);

            TextAligmentStringConverter = new TypeConverter<string, TextAlignment>();
            TextAligmentStringConverter.Add("taLeftJustify", TextAlignment.Left);
            TextAligmentStringConverter.Add("taRightJustify", TextAlignment.Right);
            TextAligmentStringConverter.Add("taCenter", TextAlignment.Center);

            TextWrappingStringConverter = new TypeConverter<string, TextWrapping>();
            // Wrapping is stored as the words True and False.
            TextWrappingStringConverter.Add("False", TextWrapping.NoWrap);
            TextWrappingStringConverter.Add("True", TextWrapping.Wrap);

            // Position-relation codes use hr and vr prefixes, separate from the hp and vp
            // alignment codes above, even though both map to the same alignment enums.
            HorzPositionRelationStringConverter = new TypeConverter<string, HorizontalAlignment>();
            HorzPositionRelationStringConverter.Add("hrLeft", HorizontalAlignment.Left);
            HorzPositionRelationStringConverter.Add("hrCenter", HorizontalAlignment.Center);
            HorzPositionRelationStringConverter.Add("hrRight", HorizontalAlignment.Right);

            VertPositionRelationStringConverter = new TypeConverter<string, VerticalAlignment>();
            VertPositionRelationStringConverter.Add("vrTop", VerticalAlignment.Top);
            VertPositionRelationStringConverter.Add("vrCenter", VerticalAlignment.Center);
            VertPositionRelationStringConverter.Add("vrBottom", VerticalAlignment.Bottom);
        }

        #endregion Слайд-шоу
    }
}
