/*
 * Defines a small named northing/easting record and two comparers that sort CoordinateRecord or
 * ExportRecord instances by Name with String.CompareTo, which is culture-sensitive.
 */
namespace App {
	public sealed class RecordNameComparer : System.Collections.IComparer
	{
		public RecordNameComparer()
		{
		}
		/// <summary>
		/// Casts both arguments, so other types throw InvalidCastException, and a null Name on the
		/// left throws.
		/// </summary>
		int System.Collections.IComparer.Compare(object first, object second)
		{
			CoordinateRecord left = (CoordinateRecord)first;
			CoordinateRecord right = (CoordinateRecord)second;
			return left.Name.CompareTo(right.Name);
		}
	}
	public sealed class ExportRecord
	{
		public string Name;
		public double Northing;
		public double Easting;
		public bool IsValid;
		public ExportRecord()
		{
			this.ResetValues();
		}
		public void ResetValues()
		{
			Name = "";
			Northing = 0;
			Easting = 0;
			IsValid = false;
		}
		/// <summary>
		/// Copies all four fields; Name then refers to the same immutable string.
		/// </summary>
		public void CopyFrom(ExportRecord record)
		{
			Name = record.Name;
			Northing = record.Northing;
			Easting = record.Easting;
			IsValid = record.IsValid;
		}
	}
	public sealed class ExportRecordComparer : System.Collections.IComparer
	{
		public ExportRecordComparer()
		{
		}
		int System.Collections.IComparer.Compare(object first, object second)
		{
			ExportRecord left = (ExportRecord)first;
			ExportRecord right = (ExportRecord)second;
			return left.Name.CompareTo(right.Name);
		}
	}
}
