// The language numbers (LanguageSelection.getlanguage()) that get their own fonts in TrackSelection_DC.
public enum languageenum { Russian = 1, SerbianCyrillic = 17, Thai = 36 }
