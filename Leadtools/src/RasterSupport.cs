using System;
using Leadtools.Internal;

namespace Leadtools
{
   public sealed class RasterSupport
   {
      /// <summary>
      /// The private constructor prevents instances, since all members are static.
      /// </summary>
      private RasterSupport() { }

      /// <summary>
      /// Unlocks the specified features that are not enabled in your license.
      /// </summary>
      /// <param name="support">
      /// The enum value of each support is the same as rltkrn.h
      /// Some values are not surfaced due to complexity, please contact support to see
      /// if they are available, of if they are located in a non-LEADTOOLS assembly
      /// </param>
      /// <param name="key">The unlock number</param>
      public static void Unlock(RasterSupportType support, string key)
      {
         // The native call's return value is not checked, so a wrong key raises nothing here. Use
         // IsLocked to confirm the result.
         Ltkrn.L_UnlockSupport((uint)support, key);
      }

      /// <summary>
      /// Determines if the specified feature is locked or unlocked.
      /// </summary>
      /// <param name="support">
      /// The enum value of each support is the same as rltkrn.h
      /// Some values are not surfaced due to complexity, please contact support to see
      /// if they are available, of if they are located in a non-LEADTOOLS assembly
      /// </param>
      /// <returns>True if the feature is locked, false otherwise</returns>
      public static bool IsLocked(RasterSupportType support)
      {
         // The value is true while the feature is still locked. Check it after Unlock to confirm
         // the key was accepted.
         System.Boolean result = Ltkrn.L_IsSupportLocked((uint)support);
         return result;
      }
   }
}
