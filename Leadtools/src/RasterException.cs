using System;

namespace Leadtools
{
   /// <summary>
   /// The error a toolkit call returned. Code is the native return value.
   /// </summary>
   public class RasterException : Exception
   {
      private readonly int _code;

      public RasterException(int code)
         : base(((RasterExceptionType)code).ToString())
      {
         _code = code;
      }

      public RasterExceptionType Code
      {
         get { return (RasterExceptionType)_code; }
      }
   }
}
