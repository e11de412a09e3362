/*
 * Data model of a slide show. SlideProject owns a SlideList of SlideItems. Each item points back
 * to its list, which lets it find its index, its neighbours and its start time. Slide durations
 * add up to the show's length, and PositionToSlide maps a time back to a slide. Sound and project
 * settings sit beside the slides.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using BraraVel;

namespace SlideShowProject {
  public class SlideItem {
    /// <summary>
    /// The constructor records the list but does not add the item to it.
    /// SlideProject.CreateSlideItem does both.
    /// </summary>
    public SlideItem(SlideList ASlideList) {
      SlideList = ASlideList;
      SlideProperties = new SlideProperties();
      ComponentList = new FrameworkElementList();
    }

    /// <summary>
    /// Sums the durations of the slides before this one. With durations 5s, 3s and 4s, the third
    /// slide starts at 8s. An item with no list, or one not found in its list, gets zero. Each call
    /// walks the list.
    /// </summary>
    public TimeSpan CalcTransitionPosition() {
      TimeSpan result = TimeSpan.Zero;
      if (SlideList != null) {
        for (int i=0; i<Index; i++) {
          result += SlideList[i].SlideProperties.Duration;
        }        
      }
      return result;
    }

    public SlideList SlideList { get; set; }

    /// <summary>
    /// IndexOf compares by reference, because SlideItem does not override Equals.
    /// </summary>
    public int Index {
      get { 
        if (SlideList == null) {
          return -1;
        } else {
          return SlideList.IndexOf(this);
        }
      }
    }

    public SlideItem NextSlideItem {
      get {
        int i = Index;
        // The last item has no next item and gets null.
        if ((SlideList == null) || (i >= SlideList.Count - 1)) {
          return null;
        } else {
          return SlideList[i + 1];
        }
      }
    }

    public SlideItem PrevSlideItem {
      get {
        int i = Index;
        // The first item, or an item not found in its list (index -1), gets null.
        if ((SlideList == null) || (i <= 0)) {
          return null;
        } else {
          return SlideList[i - 1];
        }
      }
    }
    
    public bool IsFirst {
      get {
        return (SlideList != null) && (Index == 0);
      }
    }

    public bool IsLast {
      get {
        return (SlideList != null) && (Index == SlideList.Count - 1);
      }
    }

    public string ImageFilePath { get; set; }

    public string Caption { get; set; }

    public SlideProperties SlideProperties { get; set; }

    public FrameworkElementList ComponentList { get; set; }
  }


  public class SlideProperties {
    public const AdvanceType      DefaultAdvanceType = AdvanceType.Automatic;
    public const PictureViewMode  DefaultPictureViewMode = PictureViewMode.Fit;  
    public static readonly TimeSpan DefaultDuration = TimeSpan.FromSeconds(5);

    /// <summary>
    /// The sub-objects are created before Init, because Init calls Init on each of them.
    /// </summary>
    public SlideProperties() {
      MotionEffectProperties = new MotionEffectProperties();
      TransitionEffectProperties = new TransitionEffectProperties();
      CaptionProperties = new CaptionProperties();
      BackgroundProperties = new BackgroundProperties();
      PictureAdornmentProperties = new PictureAdornmentProperties();
      Init();
    }

    public void Init() {
      // These enum values equal DefaultAdvanceType and DefaultPictureViewMode, but they are
      // written directly, so changing the constants does not change Init.
      AdvanceType = AdvanceType.Automatic;
      PictureViewMode = PictureViewMode.Fit;
      Duration = DefaultDuration;
      MotionEffectProperties.Init();
      TransitionEffectProperties.Init();
      CaptionProperties.Init();
      BackgroundProperties.Init();
      PictureAdornmentProperties.Init();
    }

    public AdvanceType AdvanceType { get; set; }

    public PictureViewMode PictureViewMode { get; set; }

    public TimeSpan Duration { get; set; }
    
    public MotionEffectProperties MotionEffectProperties { get; set; }
    
    public TransitionEffectProperties TransitionEffectProperties { get; set; }

    public CaptionProperties CaptionProperties { get; set; }

    public BackgroundProperties BackgroundProperties { get; set; }
    
    public PictureAdornmentProperties PictureAdornmentProperties { get; set; }
  }


  public class SlideList: List<SlideItem> {    
  }

  public class FrameworkElementList: List<FrameworkElement> {
  }

  public class SoundItem {
    public SoundItem(SoundList ASoundList) {
      SoundList = ASoundList;
    }

    /// <summary>
    /// Only derived classes can read the back-reference to the owning list.
    /// </summary>
    protected SoundList SoundList { get; private set; }

    public string FilePath { get; set; }
  }

  public class SoundList: List<SoundItem> {
  }

  public class SoundProperties {
    public SoundProperties() {
      SoundList = new SoundList();
    }

    public SoundList SoundList { get; set; }

    public Boolean AutoRepeat { get; set; }

    public Boolean AutoShuffle { get; set; }
  }

  public class SlideProject {
    public SlideProject() {
      Items = new SlideList();      
      SyncSoundProperties = new SoundProperties();
      ProjectProperties = new ProjectProperties();
      GlobalComponentList = new FrameworkElementList();
    }

    public SlideItem CreateSlideItem() {
      // The item is linked to the Items list current at creation. If Items is later replaced, for
      // example by ShuffleItems, the back-reference is updated only by that method.
      SlideItem Result = new SlideItem(Items);
      Items.Add(Result);
      return Result;
    }

    public TimeSpan CalcDuration() {
      TimeSpan Result = TimeSpan.Zero;
      foreach (SlideItem Item in Items) {
        Result += Item.SlideProperties.Duration;
      }
      return Result;
    }

    /// <summary>
    /// Returns the slide whose range [start, start + duration) contains Position. With durations 5s
    /// and 3s, 5s maps to the second slide, while 8s or more, or a negative time, gives null. The
    /// cost grows with the square of the slide count, because each item sums its predecessors.
    /// </summary>
    public SlideItem PositionToSlide(TimeSpan Position) {
      foreach (SlideItem Item in Items) {
        TimeSpan slideStart = Item.CalcTransitionPosition();
        TimeSpan slideEnd = slideStart + Item.SlideProperties.Duration;
        if ((Position >= slideStart) && (Position < slideEnd)) {
          return Item; 
        }
      }
      return null;
    }

    /// <summary>
    /// Each step picks a random remaining item and moves it into Temp, so every order is possible.
    /// Each moved item's SlideList is pointed at Temp so that Index and its neighbours reflect the
    /// new order. The old list object ends up empty.
    /// </summary>
    public void ShuffleItems() {
      Random R = new Random();
      SlideList Temp = new SlideList();
      while(Items.Count > 0) {
        // Next(Count) returns 0..Count-1, always a valid index into the shrinking list.
        int n = R.Next(Items.Count);
        SlideItem Item = Items[n];
        Items.RemoveAt(n);
        Item.SlideList = Temp;
        Temp.Add(Item);
      }
      Items = Temp;
    }

    public SlideList Items { get; set; }

    public SoundProperties SyncSoundProperties { get; set; }
    
    public ProjectProperties ProjectProperties { get; set; }

    public FrameworkElementList GlobalComponentList { get; set; }
  } 
}
