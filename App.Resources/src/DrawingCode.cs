/*
 * Internal int enum of named codes whose numbers are sparse rather than contiguous, running from 1
 * to 1024 plus 32768, with each PenN name carrying the value N. Five Alt members reuse an existing
 * value, so each such pair is the same enum value at runtime. Comparisons treat the two names as
 * equal, and ToString or Enum.GetName on that value may return either one. Casting an int outside
 * the listed set yields an unnamed value, which Enum.IsDefined reports as false.
 */
using Resco.Controls.OutlookControls;

namespace App.Resources {
    
    
    internal enum DrawingCode : int {
        
        Pen1 = 1,
        
        Pen2 = 2,
        
        Pen3 = 3,
        
        Pen5 = 5,
        
        Pen6 = 6,
        
        Pen7 = 7,
        
        Pen8 = 8,
        
        Pen11 = 11,
        
        Pen12 = 12,
        
        Pen13 = 13,
        
        Pen14 = 14,
        
        Pen15 = 15,
        
        Pen16 = 16,
        
        Pen18 = 18,
        
        Pen20 = 20,
        
        Pen21 = 21,
        
        Pen24 = 24,
        
        Pen26 = 26,
        
        /// <summary>
        /// Pen26Alt holds the same value as Pen26 (26), so a switch on this enum cannot have case
        /// labels for both, because duplicate case values do not compile.
        /// </summary>
        Pen26Alt = 26,
        
        Pen29 = 29,
        
        Pen31 = 31,
        
        Pen32 = 32,
        
        Pen40 = 40,
        
        Pen43 = 43,
        
        Pen44 = 44,
        
        Pen45 = 45,
        
        Pen46 = 46,
        
        Pen47 = 47,
        
        Pen48 = 48,
        
        Pen49 = 49,
        
        Pen55 = 55,
        
        Pen57 = 57,
        
        Pen71 = 71,
        
        Pen78 = 78,
        
        Pen83 = 83,
        
        Pen125 = 125,
        
        Pen130 = 130,
        
        Pen135 = 135,
        
        Pen256 = 256,
        
        /// <summary>
        /// Pen256Alt and Pen256 are both 256 and cannot be told apart once stored.
        /// </summary>
        Pen256Alt = 256,
        
        Pen257 = 257,
        
        Pen258 = 258,
        
        Pen259 = 259,
        
        Pen260 = 260,
        
        Pen261 = 261,
        
        Pen262 = 262,
        
        Pen263 = 263,
        
        Pen264 = 264,
        
        Pen268 = 268,
        
        Pen269 = 269,
        
        Pen270 = 270,
        
        Pen271 = 271,
        
        /// <summary>
        /// Pen271Alt and Pen271 share the value 271.
        /// </summary>
        Pen271Alt = 271,
        
        Pen272 = 272,
        
        Pen273 = 273,
        
        Pen274 = 274,
        
        Pen275 = 275,
        
        Pen276 = 276,
        
        Pen277 = 277,
        
        Pen279 = 279,
        
        Pen288 = 288,
        
        Pen306 = 306,
        
        Pen307 = 307,
        
        Pen308 = 308,
        
        Pen309 = 309,
        
        Pen310 = 310,
        
        Pen311 = 311,
        
        Pen312 = 312,
        
        Pen512 = 512,
        
        /// <summary>
        /// Pen512Alt shares the value 512 with Pen512.
        /// </summary>
        Pen512Alt = 512,
        
        Pen513 = 513,
        
        Pen514 = 514,
        
        Pen515 = 515,
        
        Pen516 = 516,
        
        Pen517 = 517,
        
        Pen518 = 518,
        
        Pen519 = 519,
        
        Pen520 = 520,
        
        Pen521 = 521,
        
        Pen522 = 522,
        
        /// <summary>
        /// Pen522Alt shares the value 522 with Pen522.
        /// </summary>
        Pen522Alt = 522,
        
        Pen529 = 529,
        
        Pen530 = 530,
        
        Pen533 = 533,
        
        Pen641 = 641,
        
        Pen642 = 642,
        
        Pen643 = 643,
        
        Pen644 = 644,
        
        Pen645 = 645,
        
        Pen646 = 646,
        
        Pen647 = 647,
        
        Pen648 = 648,
        
        Pen656 = 656,
        
        Pen657 = 657,
        
        Pen768 = 768,
        
        Pen769 = 769,
        
        Pen770 = 770,
        
        Pen771 = 771,
        
        Pen772 = 772,
        
        Pen773 = 773,
        
        Pen774 = 774,
        
        Pen775 = 775,
        
        Pen783 = 783,
        
        Pen785 = 785,
        
        Pen1021 = 1021,
        
        Pen1022 = 1022,
        
        Pen1023 = 1023,
        
        Pen1024 = 1024,
        
        /// <summary>
        /// The value 32768 is 2 to the 15th power; it fits the int underlying type but would exceed
        /// a signed short.
        /// </summary>
        Pen32768 = 32768,
    }
}
