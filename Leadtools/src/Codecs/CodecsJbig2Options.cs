/*
 * Exposes JBIG2 save settings as properties on a nested save-options object, reached through
 * CodecsJbig2Options.Save. CodecsJbig2Options is built with its CodecsOptions owner and creates
 * its one save-options object, passing itself in as that object's owner. No property on the save
 * options holds a value of its own. Each getter creates a fresh FileJbig2Options and returns the
 * matching member. Each setter creates one, assigns that member and calls Set. The properties have
 * no required call order, and each assignment makes its own Set call.
 */
using Leadtools;

namespace Leadtools.Codecs
{
   /// <summary>
   /// A class to support JBIG2 codec options.
   /// </summary>
   public class CodecsJbig2Options
   {
      /// <summary>
      /// The owning CodecsOptions, passed in by the constructor; exposed only inside the assembly
      /// through Owner.
      /// </summary>
      CodecsOptions _owner;
      /// <summary>
      /// The single save-options object for this instance, created in the constructor and never
      /// replaced, so Save returns the same reference on every read.
      /// </summary>
      CodecsJbig2SaveOptions _save;

      /// <summary>
      /// Internal, so only code in this assembly creates instances; owner is stored as given, with
      /// no null check here.
      /// </summary>
      internal CodecsJbig2Options(CodecsOptions owner)
      {
         // Assigned before the nested object is built, so the back-reference is in place by the
         // time the save options exist.
         _owner = owner;
         // The nested object gets this instance as its owner, so parent and child hold references
         // to each other.
         _save = new CodecsJbig2SaveOptions(this);
      }

      /// <summary>
      /// Read-only access to the CodecsOptions this instance was built with; nothing here ever
      /// changes it.
      /// </summary>
      internal CodecsOptions Owner
      {
         get { return _owner; }
      }

      /// <summary>
      /// Save options.
      /// </summary>
      public CodecsJbig2SaveOptions Save
      {
         // The same object comes back on every read, so callers can keep it. It caches no setting
         // values, because each of its properties reads through a new FileJbig2Options on every
         // access.
         get { return _save; }
      }

      /// <summary>
      /// A class to support saving JBIG2 images.
      /// </summary>
      public class CodecsJbig2SaveOptions
      {
         /// <summary>
         /// Back-reference to the parent CodecsJbig2Options, set once by the constructor and not
         /// reassigned.
         /// </summary>
         CodecsJbig2Options _owner;

         #region Public Constructor
         /// <summary>
         /// Only CodecsJbig2Options creates this object, passing itself as the owner.
         /// </summary>
         internal CodecsJbig2SaveOptions(CodecsJbig2Options owner)
         {
            _owner = owner;
         }
         #endregion Public Constructor

         #region Properties
         /// <summary>
         /// Every property in this region follows one pattern. The getter builds a new
         /// FileJbig2Options and returns one of its members, so the value seen is whatever that new
         /// instance reports at the time of the call, and this class stores nothing.
         /// </summary>
         public bool ImageTypicalPredictionOn
         {
            get
            {
              // A new instance is made on each read; no FileJbig2Options object is shared between
              // properties or between calls.
              FileJbig2Options options = new FileJbig2Options();

               // The member of the same name is returned unchanged; no conversion or default is
               // applied on this side.
               return options.ImageTypicalPredictionOn;
            }

            // Setter pattern used throughout: construct, assign one member, then call Set.
            set
            {
               // The setter also starts from a new instance rather than reusing one from an
               // earlier getter call.
               FileJbig2Options options = new FileJbig2Options();

               // Only this one member is assigned; the instance's other members keep whatever
               // values it was constructed with when Set runs.
               options.ImageTypicalPredictionOn = value;
               // Set must come after the assignment. The instance is a local, so without this call
               // the new value would be dropped when the setter returns.
               options.Set();
            }
         }

         /// <summary>
         /// The integer is passed through unchanged in both directions. There is no range check
         /// here, so any int, including a negative one, reaches FileJbig2Options.
         /// </summary>
         public int ImageTemplateType
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageTemplateType;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.ImageTemplateType = value;
               options.Set();
            }
         }

         /// <summary>
         /// ImageGbatX1 through ImageGbatY4 form four X/Y pairs, each mapped one-to-one to the
         /// member of the same name. Setting an X does not touch its Y, so updating a whole pair
         /// takes two separate setter calls and two Set calls.
         /// </summary>
         public int ImageGbatX1
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatX1;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.ImageGbatX1 = value;
               options.Set();
            }
         }

         /// <summary>
         /// The Y half of the first pair, handled by its own construct, assign and Set sequence.
         /// </summary>
         public int ImageGbatY1
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatY1;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.ImageGbatY1 = value;
               options.Set();
            }
         }

         public int ImageGbatX2
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatX2;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.ImageGbatX2 = value;
               options.Set();
            }
         }

         public int ImageGbatY2
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatY2;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.ImageGbatY2 = value;
               options.Set();
            }
         }

         public int ImageGbatX3
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatX3;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.ImageGbatX3 = value;
               options.Set();
            }
         }

         public int ImageGbatY3
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatY3;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.ImageGbatY3 = value;
               options.Set();
            }
         }

         public int ImageGbatX4
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatX4;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.ImageGbatX4 = value;
               options.Set();
            }
         }

         public int ImageGbatY4
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageGbatY4;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.ImageGbatY4 = value;
               options.Set();
            }
         }

         /// <summary>
         /// Passed through as an int with no bounds check here, unlike the JPEG QualityFactor
         /// elsewhere in this library, which rejects values outside its range.
         /// </summary>
         public int ImageQualityFactor
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.ImageQualityFactor;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.ImageQualityFactor = value;
               options.Set();
            }
         }

         /// <summary>
         /// The Text-prefixed template and Gbat properties have the same shape as the Image ones
         /// but map to distinct members, so a value set on TextGbatX1 is written to a different
         /// member than ImageGbatX1.
         /// </summary>
         public int TextTemplateType
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextTemplateType;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextTemplateType = value;
               options.Set();
            }
         }

         /// <summary>
         /// Like the Image pairs, each Text X/Y coordinate is set and sent on its own.
         /// </summary>
         public int TextGbatX1
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatX1;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatX1 = value;
               options.Set();
            }
         }

         public int TextGbatY1
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatY1;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatY1 = value;
               options.Set();
            }
         }

         public int TextGbatX2
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatX2;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatX2 = value;
               options.Set();
            }
         }

         public int TextGbatY2
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatY2;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatY2 = value;
               options.Set();
            }
         }

         public int TextGbatX3
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatX3;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatX3 = value;
               options.Set();
            }
         }

         public int TextGbatY3
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatY3;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatY3 = value;
               options.Set();
            }
         }

         public int TextGbatX4
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatX4;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatX4 = value;
               options.Set();
            }
         }

         public int TextGbatY4
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextGbatY4;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();
               
               options.TextGbatY4 = value;
               options.Set();
            }
         }

         /// <summary>
         /// The minimum and maximum symbol area, width and height are six independent setters.
         /// Nothing here checks that a minimum does not exceed its maximum, so setting
         /// TextMinimumSymbolWidth to 50 and then TextMaximumSymbolWidth to 10 passes both on as
         /// given.
         /// </summary>
         public int TextMinimumSymbolArea
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextMinimumSymbolArea;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextMinimumSymbolArea = value;
               options.Set();
            }
         }

         public int TextMinimumSymbolWidth
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextMinimumSymbolWidth;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextMinimumSymbolWidth = value;
               options.Set();
            }
         }

         public int TextMinimumSymbolHeight
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextMinimumSymbolHeight;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextMinimumSymbolHeight = value;
               options.Set();
            }
         }

         /// <summary>
         /// The maximum limits match the minimum ones above: plain ints, read and written through a
         /// new FileJbig2Options each time.
         /// </summary>
         public int TextMaximumSymbolArea
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextMaximumSymbolArea;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextMaximumSymbolArea = value;
               options.Set();
            }
         }

         public int TextMaximumSymbolWidth
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextMaximumSymbolWidth;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextMaximumSymbolWidth = value;
               options.Set();
            }
         }

         public int TextMaximumSymbolHeight
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextMaximumSymbolHeight;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextMaximumSymbolHeight = value;
               options.Set();
            }
         }

         /// <summary>
         /// Passed through unchanged; this class gives the threshold no unit and no range.
         /// </summary>
         public int TextDifferentialThreshold
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextDifferentialThreshold;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextDifferentialThreshold = value;
               options.Set();
            }
         }

         /// <summary>
         /// Kept separate from ImageQualityFactor; setting one has no effect on the other member in
         /// this code.
         /// </summary>
         public int TextQualityFactor
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextQualityFactor;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextQualityFactor = value;
               options.Set();
            }
         }

         /// <summary>
         /// TextRemoveUnrepeatedSymbol and TextKeepAllSymbols are set independently. No check here
         /// stops both from being true at once; the combination is passed on as set.
         /// </summary>
         public bool TextRemoveUnrepeatedSymbol
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextRemoveUnrepeatedSymbol;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextRemoveUnrepeatedSymbol = value;
               options.Set();
            }
         }

         public bool TextKeepAllSymbols
         {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.TextKeepAllSymbols;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.TextKeepAllSymbols = value;
               options.Set();
            }
         }

        /// <summary>
        /// XResolution and YResolution are separate ints, each sent with its own Set call, so
        /// changing both takes two setter calls.
        /// </summary>
        public int XResolution
        {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.XResolution;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.XResolution = value;
               options.Set();
            }
        }

        /// <summary>
        /// Same pass-through as XResolution, with no pairing or validation between the two.
        /// </summary>
        public int YResolution
        {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.YResolution;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.YResolution = value;
               options.Set();
            }
        }

        /// <summary>
        /// RemoveMarker and the three Remove...Segment flags are booleans passed through as they
        /// are, each mapped to the member of the same name.
        /// </summary>
        public bool RemoveMarker
        {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.RemoveMarker;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.RemoveMarker = value;
               options.Set();
            }
        }

        /// <summary>
        /// Independent of RemoveMarker; setting one flag leaves the others untouched here.
        /// </summary>
        public bool RemoveHeaderSegment
        {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.RemoveHeaderSegment;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.RemoveHeaderSegment = value;
               options.Set();
            }
        }

        public bool RemoveEopSegment
        {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.RemoveEopSegment;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.RemoveEopSegment = value;
               options.Set();
            }
        }

        public bool RemoveEofSegment
        {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.RemoveEofSegment;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.RemoveEofSegment = value;
               options.Set();
            }
        }

        /// <summary>
        /// EnableDictionary follows the same pattern of a new instance per access, and for writes
        /// an assignment followed by Set.
        /// </summary>
        public bool EnableDictionary
        {
            get
            {
               FileJbig2Options options = new FileJbig2Options();

               return options.EnableDictionary;
            }

            set
            {
               FileJbig2Options options = new FileJbig2Options();

               options.EnableDictionary = value;
               options.Set();
            }
        }
         #endregion Properties
      }
   }
}
