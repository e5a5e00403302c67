namespace App {
    internal sealed partial class ImageResources4 {
        
        internal static global::System.Drawing.Bitmap ic_submenu_dots {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52372), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_22_Trash {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52387), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_23_Up {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52414), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_24_Notes {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52423), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_26_Play {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52450), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_25_Hammer {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52465), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_27_Minus {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52480), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_29_Cross {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52501), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_28_Magnetic_Lock {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52526), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_30_Equal {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52551), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_31_Love_2 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52580), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_32_Skull {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52601), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_33_Mouse {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(30478), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_35_Thunder {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52626), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_34_Reject {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52653), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_36_Lens {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52674), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_36_Lens_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52699), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_38_Mail_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52720), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_37_Pencil {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(30501), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_38_Mail {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52745), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_39_Pencil_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52774), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_13_Location_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52791), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_40_Up_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52808), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_14_Target {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52825), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_41_Info_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52840), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_15_Target_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52859), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_48_Pencil_with {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52868), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_42_Search {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52879), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_16_Measure {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52892), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_49_Cross_with {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52909), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_43_Clock {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52922), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_17_Ruler {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52939), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_50_Minus_with {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52968), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_50_Search_2 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(52997), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_i18n_flag {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53022), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_17_Ruler_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53049), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_52_Cross_in {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53076), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_44_Octagon {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53105), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_18_Info {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53128), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_51_Search_2_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53153), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_45_Locked {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53182), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_53_Check_in {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53211), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_19_Info_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53236), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_54_Love {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53263), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_46_Highlight {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53290), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_55_Skull {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53317), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_45_Lock {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53344), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_9_Map_Roll {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53395), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_56_Mouse {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53446), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_47_Target_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53495), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_10_Settings {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53544), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_57_Thunder {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53581), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_11_Link {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53606), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_20_Reject {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53631), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_58_Love {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53658), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_48_Pencil {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53685), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_21_Settings {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53712), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_59_Mouse_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53739), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_49_Cross {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53768), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_22_Trash_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53797), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_50_Minus {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53812), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_23_Up_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53827), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_24_Notes_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53842), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_25_Hammer_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53857), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_26_Play_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53884), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_59_Mouse {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53901), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_51_Search_2 {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53930), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_27_Minus_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53947), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_2_UndoRedo_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(53980), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_28_Magnetic_Lock_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(54015), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_60_Target_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(54040), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_52_Cross_in_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(54075), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static global::System.Drawing.Bitmap ic_29_Cross_on {
            get {
                object obj = ResourceManager.GetObject(Strings.Get(54112), resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
