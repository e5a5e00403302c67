/*
 * Describes an externally referenced asset whose settings are restored from a path stream, after
 * which its key is resolved against the directory holding that stream.
 */
namespace App
{
    using System;

    public sealed class ReferencedAsset : ResourceBase
    {

        public ReferencedAsset(DataImporter cs,
	String name, bool resilientToMissing,
	string path, short dimension, bool meters,
	bool positionNotDirection, string units)
    : base(cs, name, resilientToMissing, path, dimension, meters, positionNotDirection, units) { }

        public override void Load(IPathStream str, long size, ushort version)
        {
            this.Dirty          = str.ReadBoolean();
            this.meters         = str.ReadBoolean();
            this.dimension      = (short)str.ReadInt32();
            this.positionNotDirection = str.ReadBoolean();
            this.units          = str.ReadString();
            // Version 1 streams end after the units string, so cache and errorUnit keep whatever
            // values they already had.
            if (version >= 2) {
                this.cache      = str.ReadBoolean();
                this.errorUnit  = str.ReadString();
            }
  	    // Path.Combine returns Key unchanged when it is absolute, so only relative keys are
  	    // rebased onto the stream's folder.
  	    Key = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(str.Path), Key);
        }
    }
}
