using System;

namespace Leadtools.ImageProcessing
{
   /// <summary>
   /// Flags to combine two images.
   /// </summary>
   /// <remarks>
   /// Also see  <see cref="CombineCommand"/>.
   /// </remarks>
   [Flags]
   public enum CombineCommandFlags : int
   {
      /// <summary>
      /// No operation on source image in <see cref="CombineCommand"/>.
      /// </summary>
      SourceNop = 0,
      /// <summary>
      /// Create the NOT of source image in <see cref="CombineCommand"/>.
      /// </summary>
      SourceNot = 1,
      /// <summary>
      /// Create an all-black image for source image in <see cref="CombineCommand"/>.
      /// </summary>
      Source0 = 2,
      /// <summary>
      /// Create an all-white image for source image in <see cref="CombineCommand"/>.
      /// </summary>
      Source1 = 3,
      /// <summary>
      /// No operation on destination image in <see cref="CombineCommand"/>.
      /// </summary>
      DestinationNop = 0,
      /// <summary>
      /// Create the NOT of destination image in <see cref="CombineCommand"/>.
      /// </summary>
      DestinationNot = 16,
      /// <summary>
      /// Create an all-black image for destination image in <see cref="CombineCommand"/>.
      /// </summary>
      Destination0 = 32,
      /// <summary>
      /// Create an all-white image for destination image in <see cref="CombineCommand"/>.
      /// </summary>
      Destination1 = 48,
      /// <summary>
      /// Set the bit result to bit-wise AND of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationAnd = 0,
      /// <summary>
      /// Set the bit result to bit-wise OR of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationOr = 256,
      /// <summary>
      /// Set the bit result to bit-wise XOR of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationXor = 512,
      /// <summary>
      /// Set the bit result to pixel-wise addition of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationAdd = 768,
      /// <summary>
      /// Set the bit result to pixel-wise subtraction source value from destination value in <see cref="CombineCommand"/>.
      /// </summary>
      OperationSubtractSource = 1024,
      /// <summary>
      /// Set the bit result to pixel-wise subtraction destination value from source value in <see cref="CombineCommand"/>.
      /// </summary>
      OperationSubtractDestination = 1280,
      /// <summary>
      /// Set the bit result to pixel-wise multiplication of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationMultiply = 1536,
      /// <summary>
      /// Set the bit result to pixel-wise division source value from destination value in <see cref="CombineCommand"/>.
      /// </summary>
      OperationDivideSource = 1792,
      /// <summary>
      /// Set the bit result to pixel-wise division destination value from source value in <see cref="CombineCommand"/>.
      /// </summary>
      OperationDivideDestination = 2048,
      /// <summary>
      /// Set the bit result to pixel-wise average of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationAverage = 2304,
      /// <summary>
      /// Set the bit result to pixel-wise minimum of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationMinimum = 2560,
      /// <summary>
      /// Set the bit result to pixel-wise maximum of source and destination in <see cref="CombineCommand"/>.
      /// </summary>
      OperationMaximum = 2816,
      /// <summary>
      /// No operation on combine result in <see cref="CombineCommand"/>.
      /// </summary>
      ResultNop = 0,
      /// <summary>
      /// Create the NOT of combine result in <see cref="CombineCommand"/>.
      /// </summary>
      ResultNot = 4096,
      /// <summary>
      /// Create an all-black image for combine result in <see cref="CombineCommand"/>.
      /// </summary>
      Result0 = 8192,
      /// <summary>
      /// Create an all-white image for combine result in <see cref="CombineCommand"/>.
      /// </summary>
      Result1 = 12288,

      /// <summary>
      /// 288 is OperationOr (256) | Destination0 (32): per the member summaries, the source is ORed
      /// with an all-black destination. The flags fall into four groups, and each group is read by
      /// masking its bits. Source uses 0 to 3, destination 0 to 48, operation multiples of 256 up
      /// to 2816, and result 0 to 12288. Values inside a group are not independent bits, because
      /// Source1 (3) equals SourceNot | Source0. So choose one value per group and OR the groups
      /// together. For example, OperationAdd | DestinationNot | ResultNot = 768 + 16 + 4096 = 4880.
      /// The Nop and And members are zero, so a bit test can never detect them. Compare the masked
      /// group with zero instead.
      /// </summary>
      SourceCopy = 288
   }
}
