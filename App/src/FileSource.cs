using System;
using System.IO;

namespace App
{
    /// <summary>
    /// The height model file a parameter set names (ReportExporter.Path): a grid file of the data
    /// folder in Geodesy's grid format, open when it is there and read by Load. Sequence is the
    /// datum shift of the defined coordinate system the model goes with.
    /// </summary>
    internal sealed class FileSource : IDisposable
    {
        private readonly string file;
        private Geodesy.GeoidGridInterpolator grid;

        public FileSource(string folder, string path)
        {
            this.Path = path;
            this.file = System.IO.Path.Combine(folder, path);
        }

        public string Path { get; private set; }

        public bool IsOpen { get { return File.Exists(this.file); } }

        public HelmertTransform Sequence { get; set; }

        /// <summary>Reads the grid; false where the file is missing or no grid.</summary>
        public bool Load()
        {
            this.Dispose();
            this.grid = new Geodesy.GeoidGridInterpolator(this.file);
            return this.grid.IsValid();
        }

        public void Dispose()
        {
            if (this.grid != null)
            {
                this.grid.Dispose();
                this.grid = null;
            }
        }
    }
}
