using System;

namespace Leadtools.ImageProcessing
{
   /// <summary>
   /// Flags to combine two images.
   /// </summary>
   /// <remarks>
   /// Also see  <see cref="CombineFastCommand"/>.
   /// </remarks>
   [Flags]
   public enum CombineFastCommandFlags : int
   {
      /// <summary>
      /// No operation on source image in <see cref="CombineFastCommand"/>.
      /// </summary>
      SourceNop = 0,
      /// <summary>
      /// Create the NOT of source image in <see cref="CombineFastCommand"/>.
      /// </summary>
      SourceNot = 1,
      /// <summary>
      /// Create an all-black image for source image in <see cref="CombineFastCommand"/>.
      /// </summary>
      Source0 = 2,
      /// <summary>
      /// Create an all-white image for source image in <see cref="CombineFastCommand"/>.
      /// </summary>
      Source1 = 3,
      /// <summary>
      /// No operation on destination image in <see cref="CombineFastCommand"/>.
      /// </summary>
      DestinationNop = 0,
      /// <summary>
      /// Create the NOT of destination image in <see cref="CombineFastCommand"/>.
      /// </summary>
      DestinationNot = 16,
      /// <summary>
      /// Create an all-black image for destination image in <see cref="CombineFastCommand"/>.
      /// </summary>
      Destination0 = 32,
      /// <summary>
      /// Create an all-white image for destination image in <see cref="CombineFastCommand"/>.
      /// </summary>
      Destination1 = 48,
      /// <summary>
      /// Set the bit result to bit-wise AND of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationAnd = 0,
      /// <summary>
      /// Set the bit result to bit-wise OR of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationOr = 256,
      /// <summary>
      /// Set the bit result to bit-wise XOR of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationXor = 512,
      /// <summary>
      /// Set the bit result to pixel-wise addition of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationAdd = 768,
      /// <summary>
      /// Set the bit result to pixel-wise subtraction source value from destination value in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationSubtractSource = 1024,
      /// <summary>
      /// Set the bit result to pixel-wise subtraction destination value from source value in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationSubtractDestination = 1280,
      /// <summary>
      /// Set the bit result to pixel-wise multiplication of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationMultiply = 1536,
      /// <summary>
      /// Set the bit result to pixel-wise division source value from destination value in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationDivideSource = 1792,
      /// <summary>
      /// Set the bit result to pixel-wise division destination value from source value in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationDivideDestination = 2048,
      /// <summary>
      /// Set the bit result to pixel-wise average of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationAverage = 2304,
      /// <summary>
      /// Set the bit result to pixel-wise minimum of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationMinimum = 2560,
      /// <summary>
      /// Set the bit result to pixel-wise maximum of source and destination in <see cref="CombineFastCommand"/>.
      /// </summary>
      OperationMaximum = 2816,
      /// <summary>
      /// No operation on combine result in <see cref="CombineFastCommand"/>.
      /// </summary>
      ResultNop = 0,
      /// <summary>
      /// Create the NOT of combine result in <see cref="CombineFastCommand"/>.
      /// </summary>
      ResultNot = 4096,
      /// <summary>
      /// Create an all-black image for combine result in <see cref="CombineFastCommand"/>.
      /// </summary>
      Result0 = 8192,
      /// <summary>
      /// Create an all-white image for combine result in <see cref="CombineFastCommand"/>.
      /// </summary>
      Result1 = 12288,

      /// <summary>
      /// Every member here has the same value as its CombineCommandFlags counterpart, so casting
      /// between the two enums keeps the meaning. If either one changes, change both. 288 is
      /// OperationOr (256) | Destination0 (32). Each group is read by masking its bits: source 0 to
      /// 3, destination 0 to 48, operation multiples of 256 up to 2816, result 0 to 12288. Source1
      /// (3) is SourceNot | Source0, so pick one value per group rather than combining bits inside
      /// a group. Example: OperationXor | SourceNot | Result1 = 512 + 1 + 12288 = 12801. The Nop
      /// and And members are zero, so a bit test cannot find them. Check the masked group for zero
      /// instead.
      /// </summary>
      SourceCopy = 288
   }
}
