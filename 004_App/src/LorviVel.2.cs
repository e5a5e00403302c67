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
            if (picker.NewRouteName.Length > 0){
                // A newly named route has no stored route yet, so the current one is cleared
                // before the name is applied.
                appHost.Auth.MoveTo(null);
                ((Control)activeField).Text = picker.NewRouteName;
                OnRouteTextChanged(activeField, null);
            }
            else{
                // Grid display is suppressed while the field text changes, then restored.
                showGrid = false;
                if (appHost.Auth.IsRealTime == false){
                    ((Control)activeField).Text = picker.SelectedRoute.Name;
                }
                else{
                    // In real-time mode the stored route name is pushed back and the displayed
                    // name comes from Auth instead of the picker.
                    appHost.Auth.CurrentRoute = emptySelection.RouteName;
                    ((Control)activeField).Text = appHost.Auth.GetRouteName();
                }

                showGrid = true;

                emptySelection.RouteName = ((Control)activeField).Text;
                RefreshView(false);

                NavigationForm.Current.Settings.RouteName = ((Control)activeField).Text;

                appHost.Auth.MoveTo(picker.SelectedRoute);
            }
        }
        else{
            // Cancelling the picker also clears the current route.
            appHost.Auth.MoveTo(null);
        }

        if (picker.RoutesDeleted){
            //Some routes were deleted, reload the route list
            contentPanel.ReloadRoutes();
        }

        // Disposed last because its properties are read above.
        picker.Dispose();
    }


    /// <summary>
    /// Clears the loading flag and collapses the panel.
    /// </summary>
    private void OnLoadCompleted(object sender, System.EventArgs e){
        // Only the Loading bit is cleared; other flags are kept.
        appHost.Chat.Flags = (Access) (appHost.Chat.Flags & ~Access.Loading);

        CollapsePanel();
    }


    /// <summary>
    /// Hides the navigation buttons and enlarges the content panel
    /// </summary>
    private void CollapsePanel(){
        if (prevButton != null){
            // Tag marks the collapsed state so repeated calls do not shift the panels twice.
            if (((Control)prevButton).Tag == null){
                ((Control)prevButton).Tag = 1;
                ((Control)prevButton).Visible = false;
                ((Control)closeButton).Visible = false;

                // Content grows by the same amount the footer shrinks and moves down, so the total
                // height is unchanged; ExpandPanel reverses exactly these steps.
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

#region Undistort

public sealed class PlaneProjector{
    #region Constructors

    public PlaneProjector(Point2D origin, Point2D first, Point2D second, Point2D third){
        // The three points must not be collinear to define a plane.
        Geometry.PlaneFromPoints(first, second, third, out normalX, out normalY, out normalZ, out planeOffset);

        // Height must have a value; an origin without height throws here.
        this.origin = new Vector3D(origin.X, origin.Y, origin.Height.Value);
        normal = new Vector3D(normalX, normalY, normalZ);
        // Cached so each projection needs only one dot product against the direction.
        originOffset = this.origin.Dot(normal);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Convert from terrestrial coordinates to map coordinates
    /// </summary>
    public void ProjectPoint(double x, double y, double z, out double mapX, out double mapY, out double mapZ){
        Vector3D point = new Vector3D(x, y, z);
        Vector3D direction = Vector3D.Subtract(point, origin);
        double denominator = direction.Dot(normal);
        // Ray-plane intersection: the point on the line from the origin through the measured point
        // where Dot(p, normal) equals planeOffset. A point whose offset from the origin is
        // parallel to the plane gives a zero denominator and non-finite map coordinates.
        Vector3D projected = Vector3D.Add(origin, Vector3D.Scale((planeOffset - originOffset) / denominator, direction));
        // All three axes are negated before the correction is applied.
        mapX = -projected.X;
        mapY = -projected.Y;
        mapZ = -projected.Z;
        GeodeticMath.ApplyCorrection(ref mapX, ref mapY, ref mapZ);
    }

    #endregion

    #region fields

    private double normalX;
    private double normalY;
    private double normalZ;
    private double planeOffset;
    private double originOffset;

    private Vector3D origin;
    private Vector3D normal;

    #endregion
}

#endregion

}
