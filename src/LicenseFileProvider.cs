/*
 * A LicenseProvider for the component licensing model that tries to read a license file and
 * otherwise falls back to a TypeLicense. GetLicense calls GetStandardLicense, which checks an
 * application-data file when LicenseStore reports no license, then a file next to the executable.
 * ReadLicenseFile reads the first two lines, and ValidateLicense normalizes them, rejects revoked
 * keys, decodes the key's fixed-width fields and builds a BasicLicense. Failures become
 * LicenseExceptions; outside design time these turn into a null result, for which GetLicense
 * substitutes the type license.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

sealed class LicenseFileProvider : LicenseProvider
{
	/// <summary>
	/// Holds hashes of revoked keys, compared as lowercase hex SHA-512 of the normalized second
	/// line. The list starts empty and nothing here adds to it.
	/// </summary>
	static List<string> revokedLicenses = new List<string>();

	public LicenseFileProvider()
	{
	}

	/// <summary>
	/// This is the fallback GetLicense uses whenever the standard lookup yields nothing; it records
	/// only the type and the context's usage mode.
	/// </summary>
	private License GetCustomLicense(LicenseContext context, Type type, object instance, bool isDesignTime)
	{
		return new TypeLicense(type, context.UsageMode);
	}

	private License GetStandardLicense(LicenseContext context, Type type, object instance, bool isDesignTime)
	{
		License license;
		try
		{
			string fileName = null;

			// The application-data file is tried only when LicenseStore reports no license. A read
			// or validation failure there is swallowed, so the lookup goes on to the
			// executable-folder file.
			if (!LicenseStore.GetIsLicensed())
			{
				var licensePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), string.Format("{0}_{1}-{2}.{0}", LicenseStore.GetStoredValue()));
				if (System.IO.File.Exists(licensePath))
				{
					fileName = licensePath;
					try
					{
						license = ReadLicenseFile(fileName, type);
						return license;
					}
					catch (Exception) { }
				}
			}

			var std = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "{0}.nwlicense");
			if (System.IO.File.Exists(std))
			{
				fileName = std;
				// Unlike the first path, a failure here is not caught locally and falls through to
				// the outer handler.
				license = ReadLicenseFile(fileName, type);
				return license;
			}

			// Reaching this point means no file was found. The outer handler turns this into a
			// design-time exception or a null license.
			throw new LicenseException(type);
		}
		catch (Exception)
		{
			if (isDesignTime)
			{
				throw new LicenseException(type, instance, Localizer.Translate("engineBoilerplateInvalidLicenseSpecified"));
			}
			else
			{
				license = null;
			}
		}
		return license;
	}
	
	/// <summary>
	/// Every exception from the standard lookup is swallowed here, including the design-time one,
	/// so a failed lookup is replaced by the TypeLicense.
	/// </summary>
	public override License GetLicense(LicenseContext context, Type type, object instance, bool isDesignTime)
	{
		License result = null;
		try
		{
			result = this.GetStandardLicense(context, type, instance, isDesignTime);
		}
		catch (Exception)
		{
		}

		if (result == null)
		{
			result = this.GetCustomLicense(context, type, instance, isDesignTime);
		}
		return result;
	}

	/// <summary>
	/// Only the first two lines are used. They are stripped of the comment delimiters here and
	/// again in ValidateLicense, so both entry points accept the same input. A file with fewer than
	/// two lines makes ReadLine return null, and the chained calls then throw.
	/// </summary>
	internal static License ReadLicenseFile(string filename, Type type)
	{
		string licenseFirstLine = null;
		string licenseSecondLine = null;

		if (!File.Exists(filename))
			throw new FileNotFoundException(filename);

		using (Stream f = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
		{
			using (StreamReader sr = new StreamReader(f))
			{
				licenseFirstLine = sr.ReadLine()
					.Replace(LicenseCodegen.LicenseComponent.SingleLineDelimiter, string.Empty)
					.Replace(LicenseCodegen.LicenseComponent.MultiLineStartDelimiter, string.Empty)
					.Replace(LicenseCodegen.LicenseComponent.MultiLineEndDelimiter, string.Empty);
				licenseSecondLine = sr.ReadLine()
					.ToUpper()
					.Replace("-", string.Empty)
					.Replace(LicenseCodegen.LicenseComponent.AlternateMultiLineStartDelimiter, string.Empty)
					.Replace(LicenseCodegen.LicenseComponent.SingleLineDelimiter, string.Empty)
					.Replace(LicenseCodegen.LicenseComponent.MultiLineStartDelimiter, string.Empty)
					.Replace(LicenseCodegen.LicenseComponent.MultiLineEndDelimiter, string.Empty)
					.Trim();
			}
		}

		return ValidateLicense(licenseFirstLine, licenseSecondLine, type);
	}

	/// <summary>
	/// The first line is kept as the holder text. The second line is uppercased and loses hyphens
	/// and delimiters, after which it is read as hex. If either line is empty after cleaning, a
	/// LicenseException is thrown.
	/// </summary>
	internal static License ValidateLicense(string licenseFirstLine, string @licenseSecondLine, Type type)
	{
		string cleanlicenseFirstLine = licenseFirstLine
			.Replace(LicenseCodegen.LicenseComponent.SingleLineDelimiter, string.Empty)
			.Replace(LicenseCodegen.LicenseComponent.MultiLineStartDelimiter, string.Empty)
			.Replace(LicenseCodegen.LicenseComponent.MultiLineEndDelimiter, string.Empty)
			.Trim();

		string cleanLicenseSecondLine = @licenseSecondLine
				.ToUpper()
				.Replace("-", string.Empty)
				.Replace(LicenseCodegen.LicenseComponent.AlternateMultiLineStartDelimiter, string.Empty)
				.Replace(LicenseCodegen.LicenseComponent.SingleLineDelimiter, string.Empty)
				.Replace(LicenseCodegen.LicenseComponent.MultiLineStartDelimiter, string.Empty)
				.Replace(LicenseCodegen.LicenseComponent.MultiLineEndDelimiter, string.Empty)
				.Trim();

		if (string.IsNullOrEmpty(cleanlicenseFirstLine) || string.IsNullOrEmpty(cleanLicenseSecondLine))
			throw new LicenseException(type);

		// Revocation is checked against the hash of the cleaned key, so differences in case or
		// hyphens in the file still match a revoked entry.
		string spoofhash = BitConverter.ToString(SHA512.Create().ComputeHash(Encoding.UTF8.GetBytes(cleanLicenseSecondLine))).Replace("-", string.Empty).ToLowerInvariant();
		foreach (string rev in LicenseFileProvider.revokedLicenses)
		{
			if (string.Equals(spoofhash, rev, StringComparison.InvariantCultureIgnoreCase))
				throw new LicenseException(type);
		}

		// The first 14 hex characters (7 bytes) are decoded with XorCipher against the STP key and
		// turned back into hex. This gives a 14-character plain string that the following
		// substrings slice as 2 prefix, 1 product, 1 kind, 3 extent, 1 t and 6 tc characters.
		string plain = StringUtilities.BytesToHex(XorCipher.DecryptBytes(StringUtilities.HexToBytes(cleanLicenseSecondLine.Substring(0, 14)), StringUtilities.HexToBytes(LicenseCodegen.LicenseComponent.STP)));
		string prefix = plain.Substring(0, 2);
		string product = plain.Substring(2, 1);
		string kindstr = plain.Substring(3, 1);
		// Only kind 1 (Development) and kind 2 (Pilot) are accepted. Any other digit rejects the
		// key, and a non-digit makes int.Parse throw.
		int retrievedkind = int.Parse(kindstr);
		LicenseLevel lkind = LicenseLevel.Development;
		if (retrievedkind == 1)
			lkind = LicenseLevel.Development;
		else if (retrievedkind == 2)
			lkind = LicenseLevel.Pilot;
		else
			throw new LicenseException(type);

		string extentstr = plain.Substring(4, 3);
		// The three extent characters are hex, so 0FF gives 255 and the largest possible value is
		// 4095.
		int extent = int.Parse(extentstr, System.Globalization.NumberStyles.HexNumber);
		string tstr = plain.Substring(7, 1);
		string tcstr = plain.Substring(8, 6);
		{
			// The message joins prefix, product, kind, extent, the uppercased holder and a string
			// derived from the assembly GUID, each followed by a pipe. It is handed to
			// BasicLicense together with encrdata.
			StringBuilder message = new StringBuilder();
			message.Append(prefix).Append('|');
			message.Append(product).Append('|');
			message.Append(kindstr).Append('|');
			message.Append(extentstr).Append('|');
			message.Append(cleanlicenseFirstLine.ToUpperInvariant()).Append('|');
			message.Append(LicenseFileProvider.GetAssemblyGuid().ToString("yyMMdd").ToUpperInvariant()).Append('|');
			string msgstr = message.ToString();
			// After the 14-character header, two hex digits give a byte count n, and the next 2n
			// characters are taken as encrdata; for example, 04 takes 8 characters. A key that is
			// too short makes Substring throw.
			string encrguid = cleanLicenseSecondLine.Substring(14);
			int encrextentlen = int.Parse(encrguid.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
			string encrdata = encrguid.Substring(2, encrextentlen * 2);

			return new BasicLicense(type, cleanlicenseFirstLine, prefix, product, lkind, extent, tstr, tcstr, cleanLicenseSecondLine, msgstr, encrdata, false);
		}
	}

	/// <summary>
	/// Reads the GuidAttribute of the executing assembly. Without that attribute it throws, which
	/// makes validation fail.
	/// </summary>
	private static Guid GetAssemblyGuid()
	{
		object[] c = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Runtime.InteropServices.GuidAttribute), false);
		if (c != null && c.Length > 0)
		{
			return new Guid(((System.Runtime.InteropServices.GuidAttribute)c[0]).Value);
		}
		throw new Exception();
	}
}
