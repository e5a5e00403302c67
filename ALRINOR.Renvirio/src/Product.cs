using System;

namespace ALRINOR.Renvirio
{
	/// <summary>
	/// The products the GNSS engine runs for.
	/// </summary>
	internal enum ProductType
	{
		None,
		MincomGNSS,
		RoverGNSS
	}

	/// <summary>
	/// Kinds of licence a product can hold.
	/// </summary>
	internal enum LicenseType
	{
		None,
		Full,
		Trial,
		Demo
	}

	/// <summary>
	/// Licensed options pushed to the receiver with the licence.
	/// </summary>
	[Flags]
	internal enum Options
	{
		None = 0
	}

	/// <summary>
	/// Version information of a product: the version of this assembly and the date it was built.
	/// </summary>
	internal class Product
	{
		private readonly string m_strVersion;
		private readonly DateTime m_dtReleaseDate;

		private Product(string strVersion, DateTime dtReleaseDate)
		{
			m_strVersion = strVersion;
			m_dtReleaseDate = dtReleaseDate;
		}

		internal string Version
		{ get { return m_strVersion; } }

		internal DateTime ReleaseDate
		{ get { return m_dtReleaseDate; } }

		/// <summary>
		/// Gets the version information of the given product.
		/// </summary>
		internal static Product Info(ProductType eProductType)
		{
			System.Reflection.Assembly assembly = typeof(Product).Assembly;
			return new Product(assembly.GetName().Version.ToString(), System.IO.File.GetLastWriteTime(assembly.Location).Date);
		}
	}
}
