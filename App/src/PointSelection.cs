using System.Collections.Generic;

namespace App
{
    /// <summary>
    /// The points selected on the drawing's coordinate system (DataImporter.Clock.Channel): the
    /// point stationed on a branch of the current layer and, selected by angle and distance, a
    /// second point on the branch that gives its direction. It starts with one unset point.
    /// SelDia is the scale UpdateSelected found between the two points' grid distance and the
    /// distance of their geographic positions in the drawing's projection.
    /// </summary>
    internal sealed class PointSelection
    {
        private readonly DrawingHeader system;

        public readonly List<Observation> lstSelectedInfos = new List<Observation>();

        /// <summary>Whether the selection is a point and a second one giving the direction.</summary>
        public bool bSelAngleDistance;
        public bool bSelAngleDistanceCgsTilt;

        public double SelDia;

        public PointSelection(DrawingHeader system)
        {
            this.system = system;
            this.InitSelections();
            this.AddSelectInfo();
        }

        /// <summary>Empties the selection.</summary>
        public void InitSelections()
        {
            this.lstSelectedInfos.Clear();
            this.bSelAngleDistance = false;
            this.bSelAngleDistanceCgsTilt = false;
        }

        /// <summary>Adds an unset point to the selection and gives it.</summary>
        public Observation AddSelectInfo()
        {
            Observation point = new Observation();
            this.lstSelectedInfos.Add(point);
            return point;
        }

        /// <summary>
        /// Works out SelDia for a selection by angle and distance: the distance of the first two
        /// points' geographic positions projected in system (null: the drawing's own) over
        /// their grid distance. False, and SelDia 0, where that can't be found: fewer than two
        /// points, no projection, or both points in one place.
        /// </summary>
        public bool UpdateSelected(List<Observation> selection, DrawingHeader system)
        {
            system = system ?? this.system;
            this.SelDia = 0d;
            if (!this.bSelAngleDistance || selection.Count < 2)
            {
                return false;
            }
            Observation first = selection[0];
            Observation second = selection[1];
            double grid = Geometry.CenterDistance(first.position_mm.E, first.position_mm.N, second.position_mm.E, second.position_mm.N);
            double e1, n1, e2, n2;
            Measurement h;
            if (grid == 0d
                || !system.GeographicToProjected(Geometry.ToRadians(first.angles.Dg), Geometry.ToRadians(first.angles.Dl), 0d, out e1, out n1, out h)
                || !system.GeographicToProjected(Geometry.ToRadians(second.angles.Dg), Geometry.ToRadians(second.angles.Dl), 0d, out e2, out n2, out h))
            {
                return false;
            }
            this.SelDia = Geometry.CenterDistance(e1, n1, e2, n2) / grid;
            return true;
        }
    }
}
