/*
 * Groups the ABC format's load and save settings under one object created by a CodecsOptions
 * owner. The load side has no state of its own and reads and writes a flag on that owner. The save
 * side keeps its quality factor in a field of its own.
 */
using Leadtools;

namespace Leadtools.Codecs
{
   public class CodecsAbcOptions
   {
      CodecsOptions _owner;
      CodecsAbcLoadOptions _load;
      CodecsAbcSaveOptions _save;

      internal CodecsAbcOptions(CodecsOptions owner)
      {
         _owner = owner;
         _load = new CodecsAbcLoadOptions(this);
         _save = new CodecsAbcSaveOptions(this);
      }

      internal CodecsOptions Owner
      {
         get { return _owner; }
      }

      public CodecsAbcSaveOptions Save
      {
         get { return _save; }
      }

      public CodecsAbcLoadOptions Load
      {
         get { return _load; }
      }

      public class CodecsAbcLoadOptions
      {
         CodecsAbcOptions _owner;
         internal CodecsAbcLoadOptions(CodecsAbcOptions owner)
         {
            _owner = owner;
         }

         public bool FastLoad
         {
            // The value is the ELO_FAST flag on the shared CodecsOptions, so it lives with that
            // owner's other load flags rather than in this object.
            get { return _owner.Owner.IsFlagged(Ltfil.LoadOptionsFlags.ELO_FAST); }
            set { _owner.Owner.SetFlag(Ltfil.LoadOptionsFlags.ELO_FAST, value); }
         }
      }

      public class CodecsAbcSaveOptions
      {
         CodecsAbcOptions _owner;
         CodecsAbcQualityFactor _qualityFactor;

         internal CodecsAbcSaveOptions(CodecsAbcOptions owner)
         {
            _owner = owner;
            // Starts at Lossless, and the value stays in this object; it is not written to the
            // owner.
            _qualityFactor = CodecsAbcQualityFactor.Lossless;
         }

         public CodecsAbcQualityFactor QualityFactor
         {
            get { return _qualityFactor; }
            set { _qualityFactor = value; }
         }
      }
   }
}
