namespace Leadtools
{
   /// <summary>
   /// Assembly version information.
   /// </summary>
   internal struct VERSIONSTRINGS
   {
      /// <summary>
      /// These are compile-time constants, so they can appear as attribute arguments such as
      /// assembly metadata. A readonly field would not compile there.
      /// </summary>
      public const string VERSION = "16.5.0.1";
      public const string COMPANY = "Sample Imaging Corp.";
      public const string PRODUCT = "LEADTOOLS for .NET Compact Framework";
      public const string COPYRIGHT = "Copyright © 1991-2009 Sample Imaging Corp.  All rights reserved.";
      public const string TRADEMARK = "LEADTOOLS is a registered trademark of Sample Imaging Corp.";
      public const string KEYFILE = "..\\..\\DotNet\\Include\\leadtools.snk";
      public const string TITLE = "Leadtools.CF.dll";
      public const string DESCRIPTION = "Main";
      public const string TITLE_BARCODE = "Leadtools.Barcode.CF.dll";
      public const string DESCRIPTION_BARCODE = "Barcode";
   }
}
