/*
 * Bool-returning delegate given an unsigned 16-bit DB version and a short record type.
 */
namespace App.Resources {
    public delegate bool RecordTypeFilter(ushort iDBVersion, short recordType);
}
