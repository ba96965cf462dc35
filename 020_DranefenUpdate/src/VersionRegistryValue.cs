/*
 * Describes one registry value of a version: its hive, key path, value name, kind and text value.
 * The value is identified by its key string, while CompareTo and version comparison use a string
 * that also includes Value. Write and delete operations share one RegistryKey, which is opened
 * lazily and cached. Restore does not snapshot the old value. It rewrites this object's own Value,
 * or deletes the value.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Win32;

namespace Dranefen.Update
{
	[Serializable]
	public sealed class VersionRegistryValue : IRestorable, IVersionComparable, IComparable
	{
		/// <summary>
		/// These public fields serialize as elements named after the fields.
		/// </summary>
		public RegistryHive Hive;
		public string Key;
		public RegistryValueKind ValueKind;
		public string ValueName;
		public string Value;
		public bool DeleteKeyIfEmpty;

		/// <summary>
		/// Set by Backup and cleared by RemoveBackup. Restore acts only while it is true.
		/// </summary>
		private bool _restorable = false;
		/// <summary>
		/// Records that an open was already attempted, so a null _key is cached too.
		/// </summary>
		private bool _accessed = false;

		/// <summary>
		/// Key opened by GetCachedKey or created by SetValue, then reused by Exists, SetValue and
		/// DeleteValue.
		/// </summary>
		private RegistryKey _key = null;

		public VersionRegistryValue() {
		}

		public VersionRegistryValue(RegistryHive hive, string key, string valueName, RegistryValueKind valueKind, string value) {
			this.Hive = hive;
			this.Key = key;
			this.ValueName = valueName;
			this.ValueKind = valueKind;
			this.Value = value;
		}

		[XmlIgnore]
		public string FullKeyValueString
		{
			get {
				// Combines ValueName, Hive and Key through a stored format string. Value is left
				// out, so this stays the same across versions that change only the data.
				return string.Format(StringHelper.DecodeBase64Unicode("ewAwAH0AQAB7ADEAfQBcAHsAMgB9AA=="), this.ValueName, this.Hive, this.Key);
			}
		}

		[XmlIgnore]
		public string FullValueString
		{
			get {
				// Adds Value as the fourth argument, so two entries at the same location with
				// different data give different strings.
				return string.Format(StringHelper.DecodeBase64Unicode("ewAwAH0APQB7ADMAfQBAAHsAMQB9AFwAewAyAH0A"), this.ValueName, this.Hive, this.Key, this.Value);
			}
		}

		#region IComparable Members

		/// <summary>
		/// Orders by the full string including Value. Passing a non-VersionRegistryValue throws
		/// ArgumentException.
		/// </summary>
		public int CompareTo(object obj) {
			if (obj is VersionRegistryValue) {
				return this.FullValueString.CompareTo((obj as VersionRegistryValue).FullValueString);
			}

			throw new ArgumentException(StringHelper.DecodeBase64Unicode("VgBhAGwAdQBlACAAaQBzACAAbgBvAHQAIABWAGUAcgBzAGkAbwBuAFIAZQBnAGkAcwB0AHIAeQA="));
		}
		#endregion
	
		#region IVersionComparable Members

		public string Type
		{
			get {
				return StringHelper.DecodeBase64Unicode("UgBlAGcAaQBzAHQAcgB5AA==");
			}
		}

		/// <summary>
		/// Because Id excludes Value while CompareVersionTo includes it, the same location matches
		/// across versions, and a changed value then compares nonzero.
		/// </summary>
		public string Id
		{
			get {
				return this.FullKeyValueString;
			}
		}

		public int CompareVersionTo(IVersionComparable versionObject) {
			if (versionObject is VersionRegistryValue) {
				return this.FullValueString.CompareTo((versionObject as VersionRegistryValue).FullValueString);
			}

			throw new ArgumentException(StringHelper.DecodeBase64Unicode("VgBhAGwAdQBlACAAaQBzACAAbgBvAHQAIABWAGUAcgBzAGkAbwBuAFIAZQBnAGkAcwB0AHIAeQA="));
		}

		#endregion

		#region IRestorable Members

		/// <summary>
		/// Nothing is read from the registry here. Restore later rewrites the data held in this
		/// object's fields.
		/// </summary>
		void IRestorable.Backup(VersionObjectState state) {
			_restorable = true;
		}

		/// <summary>
		/// Updated and Deleted write Value back through SetValue. Any other state, such as Added,
		/// deletes the value instead.
		/// </summary>
		void IRestorable.Restore(VersionObjectState state) {
			if (_restorable) {
				if (state == VersionObjectState.Updated || state == VersionObjectState.Deleted) {
					this.SetValue();
				}
				else {
					this.DeleteValue();
				}
			}
		}

		void IRestorable.RemoveBackup(VersionObjectState state) {
			_restorable = false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Exists opens the key on first use. If the value is missing, CreateSubKey creates or
		/// reopens the key and replaces the cached one, which also covers a key that did not exist.
		/// SetValue then writes ValueName with ValueKind.
		/// </summary>
		public void SetValue() {
			if (!this.Exists) {
				this.SetCachedKey(this.InternalCreateKey(this.Hive, this.Key));
			}

			this.GetCachedKey().SetValue(this.ValueName, this.Value, this.ValueKind);
		}

		/// <summary>
		/// Opens the key writable. The result is null if the key is missing or the hive is not
		/// listed.
		/// </summary>
		private RegistryKey InternalOpenKey(RegistryHive hive, string key) {
			switch (hive) {
				case RegistryHive.ClassesRoot:
					return Registry.ClassesRoot.OpenSubKey(key, true);
				case RegistryHive.CurrentUser:
					return Registry.CurrentUser.OpenSubKey(key, true);
				case RegistryHive.Users:
					return Registry.Users.OpenSubKey(key, true);
				case RegistryHive.DynData:
					return Registry.DynData.OpenSubKey(key, true);
				case RegistryHive.LocalMachine:
					return Registry.LocalMachine.OpenSubKey(key, true);
				case RegistryHive.PerformanceData:
					return Registry.PerformanceData.OpenSubKey(key, true);
				case RegistryHive.CurrentConfig:
					return Registry.CurrentConfig.OpenSubKey(key, true);
				default:
					return null;
			}
		}

		/// <summary>
		/// Creates the key if it is absent, otherwise opens it, with read-write permission checking
		/// on the subtree. A hive that is not listed gives null.
		/// </summary>
		private RegistryKey InternalCreateKey(RegistryHive hive, string key) {
			switch (hive) {
				case RegistryHive.ClassesRoot:
					return Registry.ClassesRoot.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
				case RegistryHive.CurrentUser:
					return Registry.CurrentUser.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
				case RegistryHive.Users:
					return Registry.Users.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
				case RegistryHive.DynData:
					return Registry.DynData.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
				case RegistryHive.LocalMachine:
					return Registry.LocalMachine.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
				case RegistryHive.PerformanceData:
					return Registry.PerformanceData.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
				case RegistryHive.CurrentConfig:
					return Registry.CurrentConfig.CreateSubKey(key, RegistryKeyPermissionCheck.ReadWriteSubTree);
				default:
					return null;
			}
		}

		/// <summary>
		/// With false, a missing key does not throw. A hive that is not listed does nothing.
		/// </summary>
		private void InternalDeleteEmptyKey(RegistryHive hive, string key) {
			switch (hive) {
				case RegistryHive.ClassesRoot:
					Registry.ClassesRoot.DeleteSubKey(key, false);
					break;
				case RegistryHive.CurrentUser:
					Registry.CurrentUser.DeleteSubKey(key, false);
					break;
				case RegistryHive.Users:
					Registry.Users.DeleteSubKey(key, false);
					break;
				case RegistryHive.DynData:
					Registry.DynData.DeleteSubKey(key, false);
					break;
				case RegistryHive.LocalMachine:
					Registry.LocalMachine.DeleteSubKey(key, false);
					break;
				case RegistryHive.PerformanceData:
					Registry.PerformanceData.DeleteSubKey(key, false);
					break;
				case RegistryHive.CurrentConfig:
					Registry.CurrentConfig.DeleteSubKey(key, false);
					break;
			}
		}

		/// <summary>
		/// Deletes the value only if it exists. Then, if DeleteKeyIfEmpty is set and the open key
		/// has zero values and zero subkeys, the key is removed from its hive. The cached key is
		/// not cleared afterwards.
		/// </summary>
		public void DeleteValue() {
			if (this.Exists) {
				this.GetCachedKey().DeleteValue(this.ValueName);
			}

			if (this.DeleteKeyIfEmpty) {
				if (this.GetCachedKey() != null) {
					if (this.GetCachedKey().ValueCount == 0) {
						if (this.GetCachedKey().SubKeyCount == 0) {
							this.InternalDeleteEmptyKey(this.Hive, this.Key);
						}
					}
				}
			}
		}

		/// <summary>
		/// GetValue returns null for a missing value name. A key that could not be opened also
		/// counts as not existing.
		/// </summary>
		public bool Exists {
			get {
				if (this.GetCachedKey() != null) {
					return this.GetCachedKey().GetValue(this.ValueName) != null;
				}

				return false;
			}
		}

		/// <summary>
		/// Opens the key on first access and returns the cached key.
		/// </summary>
		/// <returns>The open RegistryKey object, or null if the key doesn't exist.</returns>
		internal RegistryKey GetCachedKey() {
			// The open is attempted once. A missing key stays null until SetCachedKey replaces it.
			if (!_accessed) {
				_key = this.InternalOpenKey(this.Hive, this.Key);

				_accessed = true;
			}

			return _key;
		}

		/// <summary>
		/// Replaces the cached key without touching _accessed. SetValue uses it after creating the
		/// key.
		/// </summary>
		internal void SetCachedKey(RegistryKey value) {
			_key = value;
		}
		#endregion
	}
}
