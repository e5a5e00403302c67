namespace App
{
    public sealed partial class DataImporter
    {
        /// <summary>Routes one record to its handler by its type (the older and newer form of a
        /// kind go to the same one).</summary>
        private void ApplyRecord(short type, long offset, ushort version, uint size, IPathStream source, IPathStream target, ref uint maxId)
        {
            switch (type)
            {
                case 202:
                case 601: this.ApplyRecordType01(offset, version, size, source, target, ref maxId); break;
                case 203:
                case 604: this.ApplyRecordType02(offset, version, size, source, target, ref maxId); break;
                case 204: this.ApplyRecordType03(offset, version, size, source, target, ref maxId); break;
                case 201: this.ApplyRecordType04(offset, version, size, source, target, ref maxId); break;
                case 300: this.ApplyRecordType05(offset, version, size, source, target, ref maxId); break;
                case 301: this.ApplyRecordType06(offset, version, size, source, target, ref maxId); break;
                case 305: this.ApplyRecordType07(offset, version, size, source, target, ref maxId); break;
                case 306: this.ApplyRecordType08(offset, version, size, source, target, ref maxId); break;
                case 302: this.ApplyRecordType09(offset, version, size, source, target, ref maxId); break;
                case 303: this.ApplyRecordType10(offset, version, size, source, target, ref maxId); break;
                case 304: this.ApplyRecordType11(offset, version, size, source, target, ref maxId); break;
                case 312: this.ApplyRecordType12(offset, version, size, source, target, ref maxId); break;
                case 320: this.ApplyRecordType13(offset, version, size, source, target, ref maxId); break;
                case 350: this.ApplyRecordType14(offset, version, size, source, target, ref maxId); break;
                case 307: this.ApplyRecordType15(offset, version, size, source, target, ref maxId); break;
                case 308: this.ApplyRecordType16(offset, version, size, source, target, ref maxId); break;
                case 400:
                case 500: this.ApplyRecordType17(offset, version, size, source, target, ref maxId); break;
                case 401: this.ApplyRecordType18(offset, version, size, source, target, ref maxId); break;
                case 402: this.ApplyRecordType19(offset, version, size, source, target, ref maxId); break;
                case 403: this.ApplyRecordType20(offset, version, size, source, target, ref maxId); break;
                case 411: this.ApplyRecordType21(offset, version, size, source, target, ref maxId); break;
                case 412: this.ApplyRecordType22(offset, version, size, source, target, ref maxId); break;
                case 413: this.ApplyRecordType23(offset, version, size, source, target, ref maxId); break;
                case 414: this.ApplyRecordType24(offset, version, size, source, target, ref maxId); break;
                case 415: this.ApplyRecordType25(offset, version, size, source, target, ref maxId); break;
                case 416: this.ApplyRecordType26(offset, version, size, source, target, ref maxId); break;
                case 417: this.ApplyRecordType27(offset, version, size, source, target, ref maxId); break;
                case 418: this.ApplyRecordType28(offset, version, size, source, target, ref maxId); break;
                case 419: this.ApplyRecordType29(offset, version, size, source, target, ref maxId); break;
            }
        }
    }
}
