/*
 * Lists three filter kinds with implicit values: Sum is 0, Maximum 1, Minimum 2.
 */
using System;
namespace Leadtools.ImageProcessing
{
   [Flags]
   public enum UserFilterCommandType
   {
      Sum,
      Maximum,
      Minimum,
   }
   
}
