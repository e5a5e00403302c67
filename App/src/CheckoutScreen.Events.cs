/*
 * Runs the checkout screen's setup and lifecycle: Configure stores the mode, key, target, bounds
 * and entry, and prepares the entry list, grid editor and refresh toolbar button before the screen
 * is used. Load subscribes to the navigator's events, opens the first tab and starts updates.
 * Deactivate and Closed undo that subscription and stop updates, each guarded by a one-shot flag
 * (isDetaching, isClosing), and Closed also saves settings. Key presses and toolbar choices both
 * go through Toolbar_ItemEntered, which acts on the toolbar index and the current tab. Each timer
 * tick reads bounds from the navigator, converts them into Origin and sets isValid, which the
 * properties expose.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace App {
  internal sealed partial class CheckoutScreen : ScreenBase {
       /// <summary>
       /// Filtering applies only when filter is true and readOnly is false; in every other case the
       /// cached list is dropped. The list is built once and reused by later calls until a call
       /// clears it.
       /// </summary>
       public void Configure(ErrorLevel mode,EntryEventArgs entry,String key,Point2D target,BoundsInfo bounds,Boolean allowRefresh,Boolean readOnly,Boolean filter) {
       if (filter && !readOnly) {
             if ( (filteredItems == null)) {
                List<EntryEventArgs> items = new List<EntryEventArgs>();
                EntryEventArgs item;
                // Walks the project collection by index up to its count member, casting each
                // element to EntryEventArgs.
                for (Int32 index = 0 ; index<presenter.Project.c2cacd4fcdbdc8b6ef56a130bfe8b4793.c51e1d1d4764895bcad6cd34c3c9fb24b ; ++index) {
                   item = (EntryEventArgs)(presenter.Project.c2cacd4fcdbdc8b6ef56a130bfe8b4793.c175cbacc76af63cc2cc54c55dc49bc77(index));
                   // An entry is kept only if its Filter matches none of the four listed kinds.
                   // Project order is preserved, so with five entries where only the second
                   // matches, four entries are kept in their original order.
                   if ( (item.Filter != FilterKind.cde2bd776b6d63e32910914c654b9f225) && (item.Filter != FilterKind.cf7224185b8c8607a2bf1736bc67fc6ea) && (item.Filter != FilterKind.c97b8b97e1d32740f9e7e936195938636) && (item.Filter != FilterKind.cd227c64d9438585e343e6fd6e6a77af3)) {
                      items.Add((EntryEventArgs)(presenter.Project.c2cacd4fcdbdc8b6ef56a130bfe8b4793.c175cbacc76af63cc2cc54c55dc49bc77(index)));
                   }
                }
                // The kept entries are wrapped once and cached in filteredItems.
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
       currentEntry = entry;
       isReadOnly = readOnly;
       // The field is null-checked because it may not exist yet. The series is shown only when an
       // entry was passed.
       if (curveSeries != null) {
          curveSeries.Visible = !(currentEntry == null);
       }
       // In LocalGrid mode the editor is created lazily and reset with the coordinate system name
       // on every call. Its key, reference and name are then set, and its origin is fixed at (0,
       // 0, 0) with Z marked as set. Update is called only after all settings are in place.
       if (viewMode == ErrorLevel.LocalGrid) {
          if (recordEditor == null) {
             recordEditor = new EnvelopeData();
          }
          recordEditor.Reset(presenter.Items2.Translations.CoordSystemName);
          recordEditor.Settings.Key = key;
          recordEditor.Settings.Reference = selectedItem;
          recordEditor.Settings.IsEnabled = true;
          recordEditor.Settings.Name = key;
          recordEditor.Settings.Origin.X = 0.0;
          recordEditor.Settings.Origin.Y = 0.0;
          recordEditor.Settings.Origin.Z.IsSet = true;
          recordEditor.Settings.Origin.Z.Value = 0.0;
          recordEditor.Update();
          // The stored Target is zeroed after the assignment above, so in this mode it ends at (0,
          // 0, 0) whatever target was passed.
          Target.X = 0.0;
          Target.Y = 0.0;
          Target.Z.IsSet = true;
          Target.Z.Value = 0.0;
       }
       // allowRefresh decides whether the third toolbar item, toolbar index 2, which runs
       // RefreshTargets, can be used. When disabled, its label is cleared and a different image
       // set is used.
       showAll = allowRefresh;
       if (!allowRefresh){
          thirdToolbarItem.Enabled = false;
          // The first display flag selects which image property receives the bitmap. UseLeadtools
          // routes it to the VGA property, otherwise the default property is used.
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
       // When this display flag is off, both images are cleared, overriding whatever the branches
       // above assigned.
       if (!(DisplayMetrics.c243b28844a45f923d78bd7fd9665f29f)) {
          thirdToolbarItem.ImageDefault = (Bitmap) null;
          thirdToolbarItem.ImageDefaultVGA = (Bitmap) null;
       }
       // Resets the change flag and the update time so the next cycle starts fresh.
       isDirty2 = false;
       lastUpdateTime = 0.0;
       }
    
    
    public DataRate ParentView {
        get { return parentView; }
       }
    
    /// <summary>
    /// Holds the result of the latest timer tick's conversion. It is false whenever the navigator
    /// gave no bounds.
    /// </summary>
    public Boolean IsValid {
        get { return isValid; }
       }
    
    /// <summary>
    /// Returns the Origin filled in by RefreshTimer_Tick, in grid or clock coordinates depending on
    /// viewMode.
    /// </summary>
    public Point2D OriginPoint {
        get { return Origin; }
       }
    
    /// <summary>
    /// isDetaching is cleared so a later Deactivate unsubscribes again. The tab handler is called
    /// directly so the first tab's layout is built even if setting index 0 raises no change event.
    /// </summary>
    private void Screen_Load(Object sender,EventArgs e) {
       CollectTargets();
       isDetaching = false;
       navigator.EpochReceived += new EpochCallback(OnEpochReceived);
       navigator.ActionRequested += new ActionCallback(OnActionRequested);
       tabControl.SelectedIndex = 0;
       TabControl_SelectedIndexChanged((Object) null,(EventArgs) null);
       curveSeries.SelectedEntry = currentEntry;
       WizardHost.cdaf7e6ab8d91aaeff716c1b95df53924();
       WizardHost.Invalidate();
       // When settings are not configured, updates start with true and reopenPending is set.
       // Closed calls StopUpdates(true) only when this flag is set.
       if (!(settingsProvider.IsConfigured())) {
          reopenPending = true;
          StartUpdates(true);
          }
       else {
          StartUpdates(false);
          }
       }
    
    /// <summary>
    /// Runs its teardown once until the next Load clears isDetaching. Unsubscribing uses new
    /// delegates to the same methods, which removes the handlers added in Load.
    /// </summary>
    private void Screen_Deactivate(Object sender,EventArgs e) {
       if (!isDetaching) {
          if (navigator.IsActive) {
             navigator.Stop();
             }
          navigator.EpochReceived -= new EpochCallback(OnEpochReceived);
          navigator.ActionRequested -= new ActionCallback(OnActionRequested);
          StopUpdates(false);
          if (WizardHost != null) {
             WizardHost.c8772d36dc5ea87e15b4e9043baf08a6a();
             }
          isDetaching = true;
          }
       }

    /// <summary>
    /// isClosing makes this teardown run once. isRefreshing stays true for the whole sequence. The
    /// navigator is stopped and unsubscribed before settings and presenter state are saved.
    /// </summary>
    private void Screen_Closed(Object sender,EventArgs e) {
       if (!isClosing) {
          isRefreshing = true;
          if (navigator.IsActive) {
             navigator.Stop();
             }
          navigator.EpochReceived -= new EpochCallback(OnEpochReceived);
          navigator.ActionRequested -= new ActionCallback(OnActionRequested);
          if (reopenPending) {
             StopUpdates(true);
             reopenPending = false;
             }
          settingsProvider.Settings.Save();
          // Auto and Custom are reset to None before Chat is serialized, so either of them is
          // stored as None.
          if ((presenter.Chat.cbd50de609bc8b86ee95bf13c449761f6 == ReceiverModel.Auto) || (presenter.Chat.cbd50de609bc8b86ee95bf13c449761f6 == ReceiverModel.Custom)) {
             presenter.Chat.cbd50de609bc8b86ee95bf13c449761f6 = ReceiverModel.None;
             }
          presenter.Items2.Save(NavigationForm.Current.Importer.SettingsStore);
          presenter.Chat.Serialize(NavigationForm.Current.Importer.SettingsStore);
          // The timer is disposed and nulled so no tick runs after the state has been saved.
          if (refreshTimer != null) {
             refreshTimer.Dispose();
             refreshTimer = null;
             }
          isRefreshing = false;
          isClosing = true;
          }
       }

    /// <summary>
    /// The first two key checks act regardless of item state and mark the key handled. The
    /// mode-dependent checks each fire only when their toolbar item is enabled and leave Handled
    /// unset.
    /// </summary>
    private void Screen_KeyDown(Object sender,KeyEventArgs e) {
       if (base.cf943c822d0de545936ccc29c00323569(e.KeyCode)) {
          // The pattern is always the same: select an index, run the toolbar handler, then reset
          // to -1 so no item stays selected.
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
             if (base.c9b122be2f56ae8208459049a32ea3538(DisplayMetrics.Mode)) {
                if (base.c16d688c6c4d3ba4dfdac6db759e8af43(e.KeyCode)) {
                   if (secondToolbarItem.Enabled) {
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
    /// Index 0 cancels and closes from the first tab, or returns to it from the second. Index 1
    /// toggles the catalog, 2 refreshes targets, and 3 accepts the position on tab 0 or stores the
    /// target on tab 1. Indexes 0 and 3 return focus to the series.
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
          curveSeries.Focus();
          }
       else {
          if (toolbar.SelectedIndex == 1) {
             ToggleCatalog();
             }
          else {
             if (toolbar.SelectedIndex == 2) {
                RefreshTargets();
                }
             else {
                if (toolbar.SelectedIndex == 3) {
                   if (tabControl.SelectedIndex == 0) {
                      AcceptPosition();
                      }
                   else {
                      if (tabControl.SelectedIndex == 1) {
                         StoreTarget();
                         }
                      }
                   curveSeries.Focus();
                   }
                }
             }
          }
       }

    /// <summary>
    /// Runs only when the navigator is inactive. Updates are paused while the session opens, and
    /// the finally block restarts them even if OpenSession throws.
    /// </summary>
    private void Screen_Activated(Object sender,EventArgs e) {
       if (!navigator.IsActive) {
          StopUpdates(false);
          try {
             NavigationForm.Current.OpenSession(true);
             }
          finally {
             StartUpdates(false);
             }
          }
       }

    /// <summary>
    /// On the first visit to tab 0, BuildLayout runs and the method returns early, skipping the
    /// toolbar refresh and StartUpdates for that call.
    /// </summary>
    private void TabControl_SelectedIndexChanged(Object sender,EventArgs e) {
       if (tabControl.SelectedIndex == 0) {
          if (firstTabPage.Controls.Count == 0) {
             BuildLayout();
             return;
             }
          curveSeries.Visible = !(currentEntry == null);
          UpdateToolbar(true);
          WizardHost.RefreshView();
          StartUpdates(false);
          }
       else {
          if (tabControl.SelectedIndex == 1) {
             // The second tab stops live updates, builds its layout only when empty, and blanks
             // the first and third items. Only the fourth item stays in use, with labels[9] as its
             // text.
             StopUpdates(false);
             if (secondTabPage.Controls.Count == 0) {
                BuildLayout2();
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
             FillDetails();
             }
          }
       }

    /// <summary>
    /// When bounds are read, the first three bounds values are converted by the grid editor in
    /// LocalGrid mode, otherwise by presenter.Clock. The converter's result becomes isValid.
    /// </summary>
    private void RefreshTimer_Tick(Object sender,EventArgs e) {
       BoundsInfo bounds;
       if (navigator.TryGetBounds(out bounds)) {
          if (viewMode == ErrorLevel.LocalGrid) {
             // This converter writes only Z's value, so IsSet is marked by hand afterwards.
             isValid = recordEditor.TryConvert(bounds.c413f47af286f9d512403a8a9f19a3440,bounds.ce214b1f3b1269bbb0b75bfaf888736ca,bounds.cd40f84429abb7059c9af19addd78c97b,out Origin.X,out Origin.Y,out Origin.Z.Value);
             Origin.Z.IsSet = true;
             }
          else {
             isValid = presenter.Clock.TryConvert(bounds.c413f47af286f9d512403a8a9f19a3440,bounds.ce214b1f3b1269bbb0b75bfaf888736ca,bounds.cd40f84429abb7059c9af19addd78c97b,out Origin.X,out Origin.Y,out Origin.Z);
             }
          // The raw bounds values and the converted coordinates are passed together with isValid
          // and the navigator accuracy.
          ShowPosition(bounds.c413f47af286f9d512403a8a9f19a3440,bounds.ce214b1f3b1269bbb0b75bfaf888736ca,bounds.cd40f84429abb7059c9af19addd78c97b,isValid,Origin.X,Origin.Y,Origin.Z,navigator.Accuracy);
          }
       else {
          isValid = false;
          ClearPosition();
          }
       // Orientation is refreshed only when the flag is set, the overlay is visible and this form
       // is the foreground window. If the overlay is visible but the form is not in front,
       // orientation is hidden.
       if (presenter.Chat.cb3c08c4f919b3a25bc94695c43eeb769) {
          if (cursorOverlay.Visible) {
             if ((IntPtr) HashProvider.GetForegroundWindow() == base.Handle) {
                Boolean isFixed; float x = 0.0f,y = 0.0f,z = 0.0f;
                Boolean hasPosition = navigator.Compass.TryGetOrientation(out x,out y,out z,out isFixed);
                if (hasPosition) {
                   cursorOverlay.ShowOrientation((Double) x,(Double) y,(Double) z,isFixed);
                   }
                else {
                   cursorOverlay.HideOrientation();
                   }
                }
             else {
                cursorOverlay.HideOrientation();
                }
             }
          }
       }
    }
  }
