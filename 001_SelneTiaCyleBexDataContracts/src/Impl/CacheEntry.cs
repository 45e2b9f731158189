/*
 * Stores cache entries as JSON and reads them back. CacheEntry writes and reads its download flag,
 * file name, directory, reference count and timestamp under the same key constants. CacheEntryData
 * keeps one CacheEntry per resource name: it writes each entry as a nested object named by its key
 * and rebuilds the map from the member names on Read.
 */
using System.Collections.Generic;
using System;
using System.Linq;

using CodeTitans.JSon;

namespace SelneTia.CyleBex.DataContracts.Impl
{
	internal class CacheEntry : ICacheEntry
	{
		private const string HasDownloadedKey = "HasDownloaded";
		private const string FileNameKey = "FileName";
		private const string DirectoryKey = "Directory";
		private const string ReferencesKey = "References";
		private const string TimestampKey = "Timestamp";

		public CacheEntry()
		{
		}

		public bool HasDownloaded { get; set; }

		public string FileName { get; set; }

		public string Directory { get; set; }

		public int References { get; set; }

		public DateTime Timestamp { get; set; }

		public void Write(IJSonWriter output)
		{
			output.WriteMember(HasDownloadedKey, HasDownloaded);
			output.WriteMember(FileNameKey, FileName);
			output.WriteMember(DirectoryKey, Directory);
			output.WriteMember(ReferencesKey, References);
			// The timestamp is stored as a Windows file time. ToFileTime throws for dates before
			// 1601, including the default DateTime, so Timestamp must be set before Write.
			// FromFileTime turns the value back into local time on Read.
			output.WriteMember(TimestampKey, Timestamp.ToFileTime());
		}

		public void Read(IJSonObject input)
		{
			// HasDownloaded is read first so that a missing FileName or Directory can then force
			// it back to false.
			if (input.Contains(HasDownloadedKey))
			{
				HasDownloaded = input[HasDownloadedKey].BooleanValue;
			}
			if (input.Contains(FileNameKey))
			{
				FileName = input[FileNameKey].StringValue;
			}
			else
			{
				HasDownloaded = false;
			}
			if (input.Contains(DirectoryKey))
			{
				Directory = input[DirectoryKey].StringValue;
			}
			else
			{
				HasDownloaded = false;
			}
			if (input.Contains(ReferencesKey))
			{
				References = input[ReferencesKey].Int32Value;
			}
			if (input.Contains(TimestampKey))
			{
				Timestamp = DateTime.FromFileTime(input[TimestampKey].Int64Value);
			}
		}
	}

	internal class CacheEntryData : ICacheEntryData
	{
		public CacheEntryData()
		{
			ResourceMap = new Dictionary<string, ICacheEntry>();
		}

		public Dictionary<string, ICacheEntry> ResourceMap { get; private set; }

		public void Write(IJSonWriter output)
		{
			foreach (var kv in ResourceMap)
			{
				using (var jsonObject = output.WriteObject(kv.Key))
				{
					jsonObject.Write(kv.Value);
				}
			}
		}

		public void Read(IJSonObject input)
		{
			foreach (var name in input.Names)
			{
				var cacheEntry = new CacheEntry();
				cacheEntry.Read(input[name]);

				// Dictionary.Add throws ArgumentException on a name already in ResourceMap, so
				// Read on a map that already holds one of the names fails.
				ResourceMap.Add(name, cacheEntry);
			}
		}
	}
}
