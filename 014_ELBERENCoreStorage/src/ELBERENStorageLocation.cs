/*
 * Declares storage location choices and a combinable set of storage option flags.
 */
using System;
using System.Security.Cryptography;

namespace ELBEREN.CoreStorage {
	public enum ELBERENStorageLocation {
		Global,
		User,
		ProgramData,
		Root,
		Temp,
		Configuration,
		UserSpecData,
		Resources
	}

	[Flags]
	public enum ELBERENStorageEncryption {
		/// <summary>
		/// Zero, so this is the value when no flag bits are set.
		/// </summary>
		Hardware = 0,
		Phrase = 0x1,
		User = 0x2,
		None = 0x4,
		Generated = 0x8,
		GZip = 0x10,
		Temp = 0x40
	}
}
