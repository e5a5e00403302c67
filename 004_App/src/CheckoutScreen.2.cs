using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace App {
  internal sealed partial class CheckoutScreen : ScreenBase {
       public void Configure(ErrorLevel mode,EntryEventArgs entry,String key,Point2D target,BoundsInfo bounds,Boolean allowRefresh,Boolean readOnly,Boolean filter) {
       // Filtering applies only to editable screens; a read-only screen always drops any cached
       // list and clears hasFilter.
       if (filter && !readOnly) {
             if ( (filteredItems == null)) {
                List<EntryEventArgs> items = new List<EntryEventArgs>();
                EntryEventArgs item;
                // Builds the filtered entry list once and reuses it on later calls while filter
                // stays on; it is rebuilt only after a call with filter off or readOnly on clears
                // it. Entries whose kind is one of the four listed FilterKind values are left out.
                for (Int32 index = 0 ; index<presenter.Project.c2cacd4fcdbdc8b6ef56a130bfe8b4793.c51e1d1d4764895bcad6cd34c3c9fb24b ; ++index) {
                   item = (EntryEventArgs)(presenter.Project.c2cacd4fcdbdc8b6ef56a130bfe8b4793.c175cbacc76af63cc2cc54c55dc49bc77(index));
                   if ( (item.c4e153e0a5e81736137652b08f244af77 != FilterKind.cde2bd776b6d63e32910914c654b9f225) && (item.c4e153e0a5e81736137652b08f244af77 != FilterKind.cf7224185b8c8607a2bf1736bc67fc6ea) && (item.c4e153e0a5e81736137652b08f244af77 != FilterKind.c97b8b97e1d32740f9e7e936195938636) && (item.c4e153e0a5e81736137652b08f244af77 != FilterKind.cd227c64d9438585e343e6fd6e6a77af3)) {
                      // The entry is fetched a second time by index rather than reusing item; both
                      // calls read the same index.
                      items.Add((EntryEventArgs)(presenter.Project.c2cacd4fcdbdc8b6ef56a130bfe8b4793.c175cbacc76af63cc2cc54c55dc49bc77(index)));
                   }
                }
                filteredItems = new EntryHighlight(items);
             }
             hasFilter = true;
       }
       else {
          filteredItems = null;
          hasFilter = false;
       }
       viewMode = mode;
       currentKey = key;
       Target = target;
       selectedItem = bounds;
       currentEntry2 = entry;
       isReadOnly = readOnly;
       // The control may not exist yet when Configure runs before the layout is built, so
       // visibility is also set again when tab 0 is shown.
       if (ce79195e28eeb819f0b869c0f4f7c7236 != null) {
          ce79195e28eeb819f0b869c0f4f7c7236.Visible = !(currentEntry2 == null);
       }
       // In this mode the editor is reset from the current translations and both its point and
       // Target are zeroed, so no coordinates from an earlier session leak into the new one.
       if (viewMode == ErrorLevel.cc59db4af0b08064a9f8b78c939ce067c) {
          if (recordEditor == null) {
             recordEditor = new EnvelopeData();
          }
          recordEditor.cecfb513feafa79a728f2b51741347dde(presenter.Items2.Translations.ccd2c143f5d85c742173505c5ec83678d);
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.cbe415bbeef33d11335c92f3f62f4888e = key;
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.c104896c6a3911d74f91ac90b9f94558c = selectedItem;
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.c8487c5124ffd0d05c3ba1da7c5a3ffbd = true;
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.c6b59093176d8ba9452d42c28cee6a899 = key;
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.c868b083bc17e89b113b14994149a1842.cdd183ea811721c7358e4fb8fb4cb9ddc = 0.0;
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.c868b083bc17e89b113b14994149a1842.c1522135ee4c8290140c4dc8c01172296 = 0.0;
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.c868b083bc17e89b113b14994149a1842.cdd82a98a9ae9cfecaa60e73c7507e624.c2aacea15af6dfbb4630a26bb6f519af4 = true;
          recordEditor.ccf4d5fc972804ba70af0abd44a79fd72.c868b083bc17e89b113b14994149a1842.cdd82a98a9ae9cfecaa60e73c7507e624.c83c000e82942d34b649c41a09aca871a = 0.0;
          // Runs after every field above is set, so it sees the new key, bounds and zeroed point.
          recordEditor.c6cd3cbf2559b0c2fa7d4798fc90591f2();
          Target.cdd183ea811721c7358e4fb8fb4cb9ddc = 0.0;
          Target.c1522135ee4c8290140c4dc8c01172296 = 0.0;
          Target.cdd82a98a9ae9cfecaa60e73c7507e624.c2aacea15af6dfbb4630a26bb6f519af4 = true;
          Target.cdd82a98a9ae9cfecaa60e73c7507e624.c83c000e82942d34b649c41a09aca871a = 0.0;
       }
       showAll = allowRefresh;
       // When refresh is not allowed the third toolbar button is disabled, shows the alternate
       // image and loses its label; Screen_KeyDown checks Enabled, so its hardware key then does
       // nothing.
       if (!allowRefresh){
          thirdToolbarItem.Enabled = false;
          // On the high-resolution branch with LEADTOOLS the image goes into the VGA slot,
          // otherwise into the default slot.
          if (DisplayMetrics.cfa5892faef79bdc69abc0be549a7f5f6) {
             if (DisplayMetrics.UseLeadtools) {
                thirdToolbarItem.ImageDefaultVGA = ImageResources4.c59f851d9851faf625c554bd4be83e505;
             }
             else {
                thirdToolbarItem.ImageDefault = ImageResources4.c59f851d9851faf625c554bd4be83e505;
             }
          }
          else {
             thirdToolbarItem.ImageDefault = ImageResources4.cd5e0469e85e25690a48bcf1fe0eac75c;
          }
          thirdToolbarItem.Text = "";
          }
       else {
          thirdToolbarItem.Enabled = true;
          if (DisplayMetrics.cfa5892faef79bdc69abc0be549a7f5f6) {
             if (DisplayMetrics.UseLeadtools) {
                thirdToolbarItem.ImageDefaultVGA = ImageResources4.cbf778a87880d1a37e97d01d3a99778dd;
             }
             else {
                thirdToolbarItem.ImageDefault = ImageResources4.cbf778a87880d1a37e97d01d3a99778dd;
             }
          }
          else {
             thirdToolbarItem.ImageDefault = ImageResources4.c10f9ee461a123d56c48c98b64b80ceda;
          }
          thirdToolbarItem.Text = labels[2];
          }
       // When toolbar images are turned off both image slots are cleared, overriding whichever
       // image was just chosen above.
       if (!(DisplayMetrics.c243b28844a45f923d78bd7fd9665f29f)) {
          thirdToolbarItem.ImageDefault = (Bitmap) null;
          thirdToolbarItem.ImageDefaultVGA = (Bitmap) null;
       }
       // Resets per-session state so the first timer tick after Configure starts fresh.
       isDirty2 = false;
       lastUpdateTime = 0.0;
       }
    
    
    public DataRate ParentView {
        get { return parentView; }
       }
    
    public Boolean IsValid {
        get { return isValid; }
       }
    
    public Point2D OriginPoint {
        get { return Origin; }
       }
    
    /// <summary>
    /// Subscribes to navigator events on load; Screen_Deactivate and Screen_Closed remove the same
    /// handlers, and isDetaching keeps the removal from running twice on deactivate.
    /// </summary>
    private void Screen_Load(Object sender,EventArgs e) {
       cb8303a98333388deee0eefb92427b254();
       isDetaching = false;
       navigator.cd2baa718a51b3a2f5923c2e60848c647 += new EpochCallback(c3d94dccc99d4df220c3498ee9dd95967);
       navigator.c8f27f14ed41345011c82b67bbf672422 += new ActionCallback(c33b50534c9937cbb46c4cd80cbbf01b1);
       tabControl.SelectedIndex = 0;
       // Called directly because setting SelectedIndex to its current value may not raise the
       // event, and the first tab's layout has to be built here.
       TabControl_SelectedIndexChanged((Object) null,(EventArgs) null);
       ce79195e28eeb819f0b869c0f4f7c7236.c184936ae2008422c2503c80cd439f0da = currentEntry2;
       WizardHost.cdaf7e6ab8d91aaeff716c1b95df53924();
       ca97130a9e423b24c7f8464fde2f590e8.Invalidate();
       // When the check fails, reopenPending makes Screen_Closed run the matching cleanup with
       // true.
       if (!(settingsProvider.cbbe3553000640d40d13b06843fbfaf94())) {
          reopenPending = true;
          c2bf140282609e1484ce8d03d5855d284(true);
          }
       else {
          c2bf140282609e1484ce8d03d5855d284(false);
          }
       }
    
    /// <summary>
    /// Runs its cleanup only once until the next load resets isDetaching.
    /// </summary>
    private void Screen_Deactivate(Object sender,EventArgs e) {
       if (!isDetaching) {
          if (navigator.cb89f170a74b33218918a271d4f302069) {
             navigator.c57faa44c37efd4bb7b55d7328bdca49a();
             }
          navigator.cd2baa718a51b3a2f5923c2e60848c647 -= new EpochCallback(c3d94dccc99d4df220c3498ee9dd95967);
          navigator.c8f27f14ed41345011c82b67bbf672422 -= new ActionCallback(c33b50534c9937cbb46c4cd80cbbf01b1);
          c345d3b4d2e480e44a61ff8ecb9a256ea(false);
          if (WizardHost != null) {
             WizardHost.c8772d36dc5ea87e15b4e9043baf08a6a();
             }
          isDetaching = true;
          }
       }

    /// <summary>
    /// isClosing stops this cleanup from running twice; isRefreshing stays set while teardown is in
    /// progress.
    /// </summary>
    private void Screen_Closed(Object sender,EventArgs e) {
       if (!isClosing) {
          isRefreshing = true;
          if (navigator.cb89f170a74b33218918a271d4f302069) {
             navigator.c57faa44c37efd4bb7b55d7328bdca49a();
             }
          navigator.cd2baa718a51b3a2f5923c2e60848c647 -= new EpochCallback(c3d94dccc99d4df220c3498ee9dd95967);
          navigator.c8f27f14ed41345011c82b67bbf672422 -= new ActionCallback(c33b50534c9937cbb46c4cd80cbbf01b1);
          if (reopenPending) {
             c345d3b4d2e480e44a61ff8ecb9a256ea(true);
             reopenPending = false;
             }
          settingsProvider.cf979d532794f2e389f7e444fb4f839dc.cfa7eb18836ea1f4d1bd1b84333359470();
          // Auto and Custom receiver models are reset to None on close; other values are kept.
          if ((presenter.Chat.cbd50de609bc8b86ee95bf13c449761f6 == ReceiverModel.Auto) || (presenter.Chat.cbd50de609bc8b86ee95bf13c449761f6 == ReceiverModel.Custom)) {
             presenter.Chat.cbd50de609bc8b86ee95bf13c449761f6 = ReceiverModel.None;
             }
          presenter.Items2.c460542d514e70a7f2ebf3c7cbce5a765(NavigationForm.c7a5384082df77e9b77dc99f5cd32390c.c48ee4150ab16fc876d7817d6a42b3209.c0f3aef5f7271bd48a106340b9dead890);
          presenter.Chat.c460542d514e70a7f2ebf3c7cbce5a765(NavigationForm.c7a5384082df77e9b77dc99f5cd32390c.c48ee4150ab16fc876d7817d6a42b3209.c0f3aef5f7271bd48a106340b9dead890);
          // The timer is disposed and cleared so no tick runs against a closed screen.
          if (refreshTimer != null) {
             refreshTimer.Dispose();
             refreshTimer = null;
             }
          isRefreshing = false;
          isClosing = true;
          }
       }

    /// <summary>
    /// Hardware keys act by selecting a toolbar index, running the toolbar handler and then
    /// resetting the selection to -1, so the toolbar shows no lasting selection. The first two key
    /// checks fire without checking whether the button is enabled; the later ones only when the
    /// matching button is enabled.
    /// </summary>
    private void Screen_KeyDown(Object sender,KeyEventArgs e) {
       if (base.cf943c822d0de545936ccc29c00323569(e.KeyCode)) {
          toolbar.SelectedIndex = 3;
          Toolbar_ItemEntered((Object) null,(EventArgs) null);
          toolbar.SelectedIndex = -1;
          e.Handled = true;
          }
       else {
          if (base.c0c4f7a404738847e9bbddbf49d7eb481(e.KeyCode)) {
             toolbar.SelectedIndex = 0;
             Toolbar_ItemEntered((Object) null,(EventArgs) null);
             toolbar.SelectedIndex = -1;
             e.Handled = true;
             }
          else {
             // Only in the display modes accepted by this check are the per-button keys mapped.
             if (base.c9b122be2f56ae8208459049a32ea3538(DisplayMetrics.Mode)) {
                if (base.c16d688c6c4d3ba4dfdac6db759e8af43(e.KeyCode)) {
                   if (secondToolbarItem.Enabled) {
                      // The key tied to secondToolbarItem fires index 0, and the key tied to
                      // firstToolbarItem fires index 1, so the items are not in index order.
                      toolbar.SelectedIndex = 0;
                      Toolbar_ItemEntered((Object) null,(EventArgs) null);
                      toolbar.SelectedIndex = -1;
                      }
                   }
                else {
                   if (base.c14f71b8ff7624fb0c8cdeebfe7932789(e.KeyCode)) {
                      if (firstToolbarItem.Enabled) {
                         toolbar.SelectedIndex = 1;
                         Toolbar_ItemEntered((Object) null,(EventArgs) null);
                         toolbar.SelectedIndex = -1;
                         }
                      }
                   else {
                      if (base.cf133ebb22de5788e8057d3a6d393d1e0(e.KeyCode)) {
                         if (thirdToolbarItem.Enabled) {
                            toolbar.SelectedIndex = 2;
                            Toolbar_ItemEntered((Object) null,(EventArgs) null);
                            toolbar.SelectedIndex = -1;
                            }
                         }
                      else {
                         if (base.c2c8eb914760cccb16bbbba7314f50a23(e.KeyCode)) {
                            if (fourthToolbarItem.Enabled) {
                               toolbar.SelectedIndex = 3;
                               Toolbar_ItemEntered((Object) null,(EventArgs) null);
                               toolbar.SelectedIndex = -1;
                               }
                            }
                         }
                      }
                   }
                }
             }
          }
       }

    /// <summary>
    /// Index 0 backs out: on the first tab it closes the screen with Cancel, on the second it
    /// returns to the first tab. Index 3 runs a different action for each tab.
    /// </summary>
    private void Toolbar_ItemEntered(Object sender,EventArgs e) {
       if (toolbar.SelectedIndex == 0) {
          if (tabControl.SelectedIndex == 0) {
             base.DialogResult = DialogResult.Cancel;
             base.Close();
             }
          else {
             if (tabControl.SelectedIndex == 1) {
                tabControl.SelectedIndex = 0;
                }
             }
          ce79195e28eeb819f0b869c0f4f7c7236.Focus();
          }
       else {
          if (toolbar.SelectedIndex == 1) {
             c1ee2a0c686adb5d5495a7c4139a8bafa();
             }
          else {
             if (toolbar.SelectedIndex == 2) {
                c8fdb8d9ab8bdd20acd8ffa3e7c8aa1e7();
                }
             else {
                if (toolbar.SelectedIndex == 3) {
                   if (tabControl.SelectedIndex == 0) {
                      cc9eea8a82fcf06b5f2dcd582d9130b26();
                      }
                   else {
                      if (tabControl.SelectedIndex == 1) {
                         c179b253ce8308ac1784261b22e22a8a0();
                         }
                      }
                   ce79195e28eeb819f0b869c0f4f7c7236.Focus();
                   }
                }
             }
          }
       }

    /// <summary>
    /// When activated while the navigator is not running, the first call is made with false and the
    /// navigator is started; the finally block runs the final call even if that throws.
    /// </summary>
    private void Screen_Activated(Object sender,EventArgs e) {
       if (!navigator.cb89f170a74b33218918a271d4f302069) {
          c345d3b4d2e480e44a61ff8ecb9a256ea(false);
          try {
             NavigationForm.c7a5384082df77e9b77dc99f5cd32390c.ce57387bbb1340fa2caf6949f58399d1a(true);
             }
          finally {
             c2bf140282609e1484ce8d03d5855d284(false);
             }
          }
       }

    private void TabControl_SelectedIndexChanged(Object sender,EventArgs e) {
       if (tabControl.SelectedIndex == 0) {
          // An empty first page means the layout has not been built yet; BuildLayout is expected
          // to finish the setup, so the rest is skipped.
          if (firstTabPage.Controls.Count == 0) {
             BuildLayout();
             return;
             }
          ce79195e28eeb819f0b869c0f4f7c7236.Visible = !(currentEntry2 == null);
          c4b53fb894056c4612870faf12f78bb9f(true);
          ca97130a9e423b24c7f8464fde2f590e8.c07f6c7b8af03b4d82b766e75e0c5edf9();
          c2bf140282609e1484ce8d03d5855d284(false);
          }
       else {
          if (tabControl.SelectedIndex == 1) {
             // The second tab disables the first and third toolbar buttons and gives the fourth a
             // different label and image; switching back relies on the tab 0 branch to restore
             // them.
             c345d3b4d2e480e44a61ff8ecb9a256ea(false);
             if (secondTabPage.Controls.Count == 0) {
                c869fbae85c24f6a590132c7df0724195();
                }
             firstToolbarItem.Enabled = false;
             firstToolbarItem.Text = "";
             thirdToolbarItem.Enabled = false;
             thirdToolbarItem.Text = "";
             fourthToolbarItem.Text = labels[9];
             if (DisplayMetrics.c243b28844a45f923d78bd7fd9665f29f) {
                if (DisplayMetrics.cfa5892faef79bdc69abc0be549a7f5f6) {
                   if (DisplayMetrics.UseLeadtools) {
                      fourthToolbarItem.ImageDefaultVGA = ImageResources4.cc125df8c3a182d5324dbea2835a9f6d1;
                      }
                   else {
                      fourthToolbarItem.ImageDefault = ImageResources4.cc125df8c3a182d5324dbea2835a9f6d1;
                      }
                   }
                else {
                   fourthToolbarItem.ImageDefault = ImageResources4.c3b2e45188084aeeaf9f1b80d7977c402;
                   }
                }
             else {
                fourthToolbarItem.ImageDefault = (Bitmap) null;
                fourthToolbarItem.ImageDefaultVGA = (Bitmap) null;
                }
             c32a89c0329c9f27dcfa9fc07070d8a43();
             }
          }
       }

    /// <summary>
    /// Each tick converts the latest navigator bounds to the origin with the mode-specific
    /// converter; if no bounds are available, isValid is cleared.
    /// </summary>
    private void RefreshTimer_Tick(Object sender,EventArgs e) {
       BoundsInfo bounds;
       if (navigator.cca59f1fb893b844a31d777a1cea4bad1(out bounds)) {
          if (viewMode == ErrorLevel.cc59db4af0b08064a9f8b78c939ce067c) {
             isValid = recordEditor.cafd8821d4a64a8e66f42dbe66ed089fb(bounds.c413f47af286f9d512403a8a9f19a3440,bounds.ce214b1f3b1269bbb0b75bfaf888736ca,bounds.cd40f84429abb7059c9af19addd78c97b,out Origin.cdd183ea811721c7358e4fb8fb4cb9ddc,out Origin.c1522135ee4c8290140c4dc8c01172296,out Origin.cdd82a98a9ae9cfecaa60e73c7507e624.c83c000e82942d34b649c41a09aca871a);
             // This converter leaves the flag unset, so it is set by hand to match the other
             // branch.
             Origin.cdd82a98a9ae9cfecaa60e73c7507e624.c2aacea15af6dfbb4630a26bb6f519af4 = true;
             }
          else {
             isValid = presenter.Clock.c7fbc441fb7dfa416e8cd5481ade2f8b8(bounds.c413f47af286f9d512403a8a9f19a3440,bounds.ce214b1f3b1269bbb0b75bfaf888736ca,bounds.cd40f84429abb7059c9af19addd78c97b,out Origin.cdd183ea811721c7358e4fb8fb4cb9ddc,out Origin.c1522135ee4c8290140c4dc8c01172296,out Origin.cdd82a98a9ae9cfecaa60e73c7507e624);
             }
          ce9558c33bd498dd9873f1507d8559ab9(bounds.c413f47af286f9d512403a8a9f19a3440,bounds.ce214b1f3b1269bbb0b75bfaf888736ca,bounds.cd40f84429abb7059c9af19addd78c97b,isValid,Origin.cdd183ea811721c7358e4fb8fb4cb9ddc,Origin.c1522135ee4c8290140c4dc8c01172296,Origin.cdd82a98a9ae9cfecaa60e73c7507e624,navigator.c2f07f3126874aaf68d4bde5afc52b3a0);
          }
       else {
          isValid = false;
          c67c9603a3862cb759225c3f683bd2ff7();
          }
       if (presenter.Chat.cb3c08c4f919b3a25bc94695c43eeb769) {
          if (cursorOverlay.Visible) {
             // The cursor is drawn only while this form holds the handle returned; otherwise, or
             // without a position, it is hidden.
             if ((IntPtr) HashProvider.c35919d6c264881af0ffc2f86bca86520() == base.Handle) {
                Boolean isFixed; float x = 0.0f,y = 0.0f,z = 0.0f;
                Boolean hasPosition = navigator.c3950fdb7dd1706a06983c8e210fe334a.c1b554ec989d56d2b15268a9ed33e2b0f(out x,out y,out z,out isFixed);
                if (hasPosition) {
                   cursorOverlay.cde5a316b4cf092ac7b9be97d34d2ebdf((Double) x,(Double) y,(Double) z,isFixed);
                   }
                else {
                   cursorOverlay.ca6781f900045e6db03d90e0fa1c0869f();
                   }
                }
             else {
                cursorOverlay.ca6781f900045e6db03d90e0fa1c0869f();
                }
             }
          }
       }
    }
  }
