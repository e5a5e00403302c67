/*
 * Builds a measured point from the current position, shows it in an editor dialog for confirmation
 * and, only when the dialog is accepted, stores it together with a track record carrying quality,
 * satellite and reference-station data. ShowEditor fills the shared pendingMeasure field and the
 * dialog rows, then hands off to ApplyRecord, which inserts the point, an optional reference point
 * and a FolderNode at the front of the project lists. The fields lastPath, lastRecord and lastId
 * persist between calls so that an unchanged reference point is not looked up again. ShowContent
 * and HideContent start and stop the timer and the view in mirrored order.
 */
using System;
using System.Windows.Forms;

namespace App;

public sealed partial class MainScreen : ScreenBase {
  /// <summary>
  /// Returns true only when the modal dialog ends with OK. The dialog and pendingMeasure are
  /// created once and reused, and Comment is never assigned here, so a reused pendingMeasure shows
  /// whatever Comment it already holds.
  /// </summary>
  private bool ShowEditor() {
    var accepted = false;
    if (dialog == null) {
      dialog = new Snapshot(appContext, document, dataModel);
    }
    if (pendingMeasure == null) {
      pendingMeasure = new EntryEventArgs();
    }
    // Both branches mark the projected point as present; isEnabled only chooses whether
    // firstSequence or endPoint becomes the stored position.
    if (isEnabled) {
      pendingMeasure.HasProjected = true;
      pendingMeasure.ProjectedPoint = firstSequence;
    } else {
      pendingMeasure.HasProjected = true;
      pendingMeasure.ProjectedPoint = endPoint;
    }
    pendingMeasure.HasPosition = true;
    // Geographic coordinates are derived only when a projection exists and the receiver is not on
    // a local grid. If the conversion returns false, HasGeographic and GeoPosition are left
    // untouched.
    if (appContext.Clock.HasProjection()) {
      if (!dataModel.Settings.Receiver.UsesLocalGrid) {
        double latitude, longitude, height;
        if (appContext.Clock.ProjectedToGeographic(pendingMeasure.ProjectedPoint.East, pendingMeasure.ProjectedPoint.North, pendingMeasure.ProjectedPoint.Elevation, out latitude, out longitude, out height)) {
          pendingMeasure.HasGeographic = true;
          pendingMeasure.GeoPosition.Latitude = latitude;
          pendingMeasure.GeoPosition.Longitude = longitude;
          pendingMeasure.GeoPosition.Height = height;
        }
      }
    }
    pendingMeasure.Kind = FilterKind.Measured;
    pendingMeasure.Name = appContext.NextPointName();
    pendingMeasure.Remark = CreateRemark();
    pendingMeasure.AssignCoordinateSystem(appContext.Clock);
    pendingMeasure.Layer = appContext.Dataset.PointLayer;
    dialog.Initialize(pendingMeasure.Name, pendingMeasure.Comment, pendingMeasure.Remark, labels[24]);
    dialog.ClearRows();
    dialog.AddRow(labels[32], "", pendingMeasure.Name, "");
    dialog.AddRow(labels[33], "", pendingMeasure.Comment, "");
    dialog.AddRow(labels[34], "", pendingMeasure.Remark, "");
    dialog.AddSeparator();
    // Row order follows the axis convention: with EastFirst the block opens with east under
    // labels[35], otherwise with north under labels[36].
    if (formatter.Axes.EastFirst) {
      dialog.AddRow(labels[35], formatter.Axes.EastLabel, "", formatter.FormatCoordinate(pendingMeasure.ProjectedPoint.East));
      dialog.AddRow("", formatter.Axes.NorthLabel, "", formatter.FormatCoordinate(pendingMeasure.ProjectedPoint.North));
    } else {
      dialog.AddRow(labels[36], formatter.Axes.NorthLabel, "", formatter.FormatCoordinate(pendingMeasure.ProjectedPoint.North));
      dialog.AddRow("", formatter.Axes.EastLabel, "", formatter.FormatCoordinate(pendingMeasure.ProjectedPoint.East));
    }
    // The height row is added only for a valid elevation, and MarkHeight is given LastRow so it
    // refers to the row just added.
    if (pendingMeasure.ProjectedPoint.Elevation.IsValid) {
      dialog.AddRow("", formatter.Axes.ElevationLabel, "", formatter.FormatHeight(pendingMeasure.ProjectedPoint.Elevation.Value));
      dialog.MarkHeight(pendingMeasure.ProjectedPoint.Elevation.Value, dialog.LastRow);
    }
    dialog.AddSeparator();
    // This block reads sourceRecord rather than pendingMeasure, so it appears even when the
    // geographic conversion above was skipped or failed.
    dialog.AddRow(labels[37], labels[38], "", formatter.FormatAngle(sourceRecord.GeoPosition.Latitude, true));
    dialog.AddRow("", labels[39], "", formatter.FormatAngle(sourceRecord.GeoPosition.Longitude, false));
    dialog.AddRow("", labels[40], "", formatter.FormatHeight(sourceRecord.GeoPosition.Height));
    dialog.MarkHeight(sourceRecord.GeoPosition.Height, dialog.LastRow);
    dialog.Complete();
    if (NavigationForm.ShowModal(dialog) == DialogResult.OK) {
      accepted = true;
      // The user's edits are copied back into pendingMeasure before ApplyRecord stores it.
      dialog.ReadResult(ref pendingMeasure);
      ApplyRecord(true);
      RefreshButtonImage();
    }
    return accepted;
  }

  /// <summary>
  /// Inserts the point and its track record. The wait cursor is reset in finally, even if a step
  /// throws.
  /// </summary>
  private void ApplyRecord(bool remember) {
    Cursor.Current = Cursors.WaitCursor;
    try {
      pendingMeasure.AttachSession(appContext.Session);
      // Inserting at index 0 keeps the newest entries first.
      appContext.Project.Points.Insert(0, pendingMeasure);
      if (dialog != null) {
        if (remember) {
          dialog.Remember(pendingMeasure);
        }
      }
      appContext.Auth.Register(pendingMeasure, true);
      // The receiver status is read once here, and its values are copied onto the node further
      // down.
      document.GetStatus(out var header, out var usedSatellites, out var visibleSatellites, out var stationId, out var correctionAge, out var pdop, out var hdop, out var vdop, out var tdop, out var latitude, out var longitude, out var sigmaNorth, out var sigmaEast, out var sigmaHeight, out var sigmaPosition, out var startTime, out var endTime);
      dataModel.GetReferencePoint(out var referenceName, out var hasReference, out var referencePosition);
      var node = new FolderNode();
      node.Layer = appContext.Dataset.TrackLayer;
      node.ModelOffset = 0f;
      node.ReferenceName = referenceName;
      if (hasReference) {
        // The geoid height replaces the reference height only when the geoid is enabled, the model
        // is loaded and Apply succeeds. In every other case ModelOffset stays 0.
        if (dataModel.Settings.Receiver.IsGeoidEnabled()) {
          if (appContext.Guild.GeoidModel.IsLoaded()) {
            if (appContext.Guild.GeoidModel.Apply(referencePosition)) {
              referencePosition.Height = appContext.Guild.GeoidModel.Height;
              node.ModelOffset = appContext.Guild.Offset;
            }
          }
        }
        node.ReferencePosition = referencePosition;
        bool projected;
        if (appContext.Clock.HasProjection()) {
          // The projection writes straight into node.ReferencePoint; without a projection,
          // projected is false and the reference entry gets no projected position.
          projected = appContext.Clock.GeographicToProjected(referencePosition.Latitude, referencePosition.Longitude, referencePosition.Height, out node.ReferencePoint.East, out node.ReferencePoint.North, out node.ReferencePoint.Elevation);
        } else {
          projected = false;
        }
        // When the name and position match the previous call, the cached id is reused and no
        // lookup or insertion happens. Otherwise the cache is updated first, then an existing
        // point is found or a new Reference point is created.
        if (lastPath == referenceName && lastRecord.SameAs(referencePosition)) {
          node.ReferenceId = lastId;
        } else {
          lastPath = referenceName;
          lastRecord = referencePosition;
          if (!appContext.Project.TryFindPoint(lastPath, true, false, out var referenceEntry)) {
            referenceEntry = new EntryEventArgs();
            referenceEntry.HasGeographic = true;
            referenceEntry.GeoPosition = referencePosition;
            referenceEntry.LocalGrid = appContext.Clock.UsesLocalGrid;
            referenceEntry.Name = lastPath;
            referenceEntry.HasProjected = projected;
            referenceEntry.HasPosition = projected;
            if (projected) {
              referenceEntry.ProjectedPoint = node.ReferencePoint;
            }
            referenceEntry.Kind = FilterKind.Reference;
            referenceEntry.AttachSession(appContext.Session);
            appContext.Project.Points.Insert(0, referenceEntry);
          }
          node.ReferenceId = referenceEntry.Id;
          lastId = referenceEntry.Id;
        }
      }
      node.Name = pendingMeasure.Name;
      node.Comment = pendingMeasure.Comment;
      node.Remark = pendingMeasure.Remark;
      node.Position = pendingMeasure.GeoPosition;
      node.Point = pendingMeasure.ProjectedPoint;
      node.PointId = pendingMeasure.Id;
      node.ReceiverOffset = (float)document.Offset;
      document.GetQuality(out node.SemiMajor, out node.SemiMinor, out node.Orientation, out node.StdNorth, out node.StdEast, out node.StdHeight);
      node.SigmaNorth = sigmaNorth;
      node.SigmaHeight = sigmaHeight;
      node.SigmaEast = sigmaEast;
      node.SigmaPosition = sigmaPosition;
      node.Pdop = pdop;
      node.Hdop = hdop;
      node.Vdop = vdop;
      node.Tdop = tdop;
      node.FixHeader = header;
      node.UsedSatellites = usedSatellites;
      node.VisibleSatellites = visibleSatellites;
      node.StationId = stationId;
      node.CorrectionAge = correctionAge;
      node.EpochCount = document.EpochCount;
      // Flags start as Base. Projected is added when the measurement has projected coordinates.
      // Referenced needs a non-empty name and a non-zero latitude or longitude, so a reference at
      // exactly 0, 0 stays unflagged. Stored is always added.
      node.Flags = ChannelFlags.Base;
      node.AssignCoordinateSystem(appContext.Clock);
      node.ReceiverModel = dataModel.Settings.Receiver.ReceiverType;
      node.Source = document.Source;
      if (pendingMeasure.HasProjected) {
        node.Flags = node.Flags | ChannelFlags.Projected;
      }
      if (node.ReferenceName.Length > 0) {
        if (node.ReferencePosition.Latitude != 0d || node.ReferencePosition.Longitude != 0d) {
          node.Flags = node.Flags | ChannelFlags.Referenced;
        }
      }
      node.Flags = node.Flags | ChannelFlags.Stored;
      node.StartTime = startTime;
      node.EndTime = endTime;
      // LogInterval is narrowed to short for storage.
      node.Interval = (short)dataModel.Settings.LogInterval;
      node.Revision = 0;
      node.BindSession(appContext.Session);
      appContext.Project.Records.Insert(0, node);
      if (pendingMeasure != null) {
        // The name and comment are kept as the last stored point.
        appContext.Items2.LastPoint.PointName = pendingMeasure.Name;
        appContext.Items2.LastPoint.PointComment = pendingMeasure.Comment;
      }
    } finally {
      Cursor.Current = Cursors.Default;
    }
  }

  /// <summary>
  /// The timer starts last, after the model is active and the view is shown. The activate flag only
  /// controls whether the model is asked to show its content.
  /// </summary>
  private void ShowContent(bool activate) {
    if (activate) {
      dataModel.ShowContent(ToggleFlags.Content);
    }
    dataModel.SetActive(true);
    contentView.ShowContent();
    StartTimer();
  }

  /// <summary>
  /// Mirrors ShowContent: the timer stops before the view hides, and the model is deactivated only
  /// when deactivate is true.
  /// </summary>
  private void HideContent(bool deactivate) {
    StopTimer();
    contentView.HideContent();
    if (deactivate) {
      dataModel.SetActive(false);
      dataModel.HideContent();
    }
  }

  /// <summary>
  /// The button Tag holds the raw offset and its Text shows the formatted offset. On a non-compact
  /// display with a parent view, the parent updates the image. Otherwise a large image goes into
  /// the VGA or default slot on high-resolution displays, and a small image is used elsewhere.
  /// </summary>
  private void RefreshButtonImage() {
    var offset = document.Offset;
    if (saveButton != null) {
      saveButton.Tag = offset;
      saveButton.Text = formatter.FormatOffset(offset);
      if (!DisplayMetrics.IsCompact && parentView != null) {
        parentView.RefreshButtonImage(offset);
        return;
      }
      if (DisplayMetrics.IsHighResolution) {
        if (DisplayMetrics.UseLeadtools) {
          saveButton.ImageVgaDefault = NavigationForm.Images.GetLargeImage();
          return;
        }
        saveButton.ImageDefault = NavigationForm.Images.GetLargeImage();
        return;
      }
      saveButton.ImageDefault = NavigationForm.Images.GetSmallImage();
    }
  }

  /// <summary>
  /// Layouts other than Point and Line update nothing, but DoEvents still runs to process pending
  /// window messages.
  /// </summary>
  private void UpdateState(bool force) {
    if (currentLayout == EditMode.Point) {
      UpdatePointState(force);
    } else if (currentLayout == EditMode.Line) {
      UpdateLineState(force);
    }
    Application.DoEvents();
  }
}
