/*
 * Runs the route picker dialog and switches the navigation area between a collapsed and an
 * expanded layout. ShowPicker shows the picker modally and acts on one of two outcomes. A typed
 * new name is passed through OnRouteTextChanged. A chosen route is written into the active field,
 * emptySelection, the saved settings and Auth navigation. CollapsePanel and ExpandPanel use the
 * previous button's Tag as the collapsed marker, so each size shift is applied only once per state
 * change.
 */
using System;
using System.Windows.Forms;

namespace App {

internal sealed partial class MainForm2 : ScreenBase{
    #region Events

    /// <summary>
    /// Shows the route picker and applies the chosen route
    /// </summary>
    private void ShowPicker(){
        PickerDialog2 picker = new PickerDialog2(appHost);
        System.Windows.Forms.DialogResult result = NavigationForm.ShowModal(picker);
        if (picker.SelectedRoute != null){
            // A non-empty NewRouteName takes precedence over the selected route: navigation is
            // cleared and the name goes through the text-change handler instead.
            if (picker.NewRouteName.Length > 0){
                appHost.Auth.MoveTo(null);
                ((Control)activeField).Text = picker.NewRouteName;
                OnRouteTextChanged(activeField, null);
            }
            else{
                // showGrid stays off while the field text is replaced and is turned back on before
                // RefreshView runs.
                showGrid = false;
                if (appHost.Auth.IsRealTime == false){
                    ((Control)activeField).Text = picker.SelectedRoute.Name;
                }
                else{
                    // In real-time mode CurrentRoute is set from the previous
                    // emptySelection.RouteName, and the field shows the name Auth returns rather
                    // than the picked route's name.
                    appHost.Auth.CurrentRoute = emptySelection.RouteName;
                    ((Control)activeField).Text = appHost.Auth.GetRouteName();
                }

                showGrid = true;

                // The field text is copied to emptySelection and the settings, so both hold the
                // same name as the field.
                emptySelection.RouteName = ((Control)activeField).Text;
                RefreshView(false);

                NavigationForm.Current.Settings.RouteName = ((Control)activeField).Text;

                appHost.Auth.MoveTo(picker.SelectedRoute);
            }
        }
        else{
            // Cancelling or selecting nothing clears navigation.
            appHost.Auth.MoveTo(null);
        }

        if (picker.RoutesDeleted){
            //Some routes were deleted, reload the route list
            contentPanel.ReloadRoutes();
        }

        picker.Dispose();
    }


    /// <summary>
    /// Clears the loading flag and collapses the panel.
    /// </summary>
    private void OnLoadCompleted(object sender, System.EventArgs e){
        // AND with the complement removes only the Loading bit and keeps every other flag.
        appHost.Chat.Flags = (Access) (appHost.Chat.Flags & ~Access.Loading);

        CollapsePanel();
    }


    /// <summary>
    /// Hides the navigation buttons and enlarges the content panel
    /// </summary>
    private void CollapsePanel(){
        if (prevButton != null){
            // A null Tag means expanded. Setting it to 1 makes repeated calls do nothing. With
            // Factor 2, the content grows by 60, and the footer moves down 60 and shrinks by 60.
            if (((Control)prevButton).Tag == null){
                ((Control)prevButton).Tag = 1;
                ((Control)prevButton).Visible = false;
                ((Control)closeButton).Visible = false;

                if (DisplayMetrics.IsHighRes){
                    ((Control)contentPanel).Height = ((Control)contentPanel).Height + 30 * DisplayMetrics.Factor;
                    ((Control)footerPanel).Top = ((Control)footerPanel).Top + 30 * DisplayMetrics.Factor;
                    ((Control)footerPanel).Height = ((Control)footerPanel).Height - 30 * DisplayMetrics.Factor;
                }
            }
        }
    }


    /// <summary>
    /// Restores the navigation buttons and the normal panel size
    /// </summary>
    private void ExpandPanel(){
        if (prevButton != null){
            // Reverses CollapsePanel's changes only when the Tag shows the panel is collapsed.
            if (((Control)prevButton).Tag != null){
                if (DisplayMetrics.IsHighRes){
                    ((Control)contentPanel).Height = ((Control)contentPanel).Height - 30 * DisplayMetrics.Factor;
                    ((Control)footerPanel).Top = ((Control)footerPanel).Top - 30 * DisplayMetrics.Factor;
                    ((Control)footerPanel).Height = ((Control)footerPanel).Height + 30 * DisplayMetrics.Factor;
                }

                ((Control)prevButton).Tag = null;
                ((Control)prevButton).Visible = true;
                ((Control)closeButton).Visible = true;
            }
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Sets the point source and marks the form as changed.
    /// </summary>
    public void SetPointSource(Point2D point){
        emptySelection.PointSource = point;
        isDirty = true;
    }

    private delegate void ActionHandler();

    private delegate void CompleteHandler();

    #endregion
}


}
