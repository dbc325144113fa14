// Replacement for the anti-cheat kit's ObscuredInt and ObscuredPrefs, doing the real work:
// values are kept encrypted with the crypto key; ObscuredInt keeps a decoy that the cheating
// detector compares; ObscuredPrefs stores encrypted values with a checksum and the device's id in
// PlayerPrefs and reports a changed value or another device's save (on the next frame, once the
// scene is up, and once each, as the kit clears a callback after its call).
using System;
using System.Linq;
using System.Text;
using CodeStage.AntiCheat.Detectors;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public struct ObscuredInt
    {
        static int cryptoKey = 444444;
        readonly int currentCryptoKey, hiddenValue, fakeValue;
        readonly bool inited;

        ObscuredInt(int value)
        {
            currentCryptoKey = cryptoKey;
            hiddenValue = value ^ cryptoKey;
            fakeValue = value;
            inited = true;
        }

        public static void SetNewCryptoKey(int newKey) { cryptoKey = newKey; }

        int Value
        {
            get
            {
                if (!inited) return 0;
                int value = hiddenValue ^ currentCryptoKey;
                if (value != fakeValue) ObscuredCheatingDetector.Detected();
                return value;
            }
        }

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
        public static implicit operator int(ObscuredInt value) { return value.Value; }
        public override string ToString() { return Value.ToString(); }
    }

    public static class ObscuredPrefs
    {
        public enum DeviceLockLevel { None, Soft, Strict }

        const string KeyPrefix = "o.";
        static byte[] cryptoKey = Encoding.UTF8.GetBytes("e806f6");
        static int deviceIdHash;
        public static Action onAlterationDetected;
        public static Action onPossibleForeignSavesDetected;
        public static DeviceLockLevel lockToDevice = DeviceLockLevel.None;

        public static void SetNewCryptoKey(string newKey) { cryptoKey = Encoding.UTF8.GetBytes(newKey); }
        public static void ForceLockToDeviceInit() { deviceIdHash = Hash(Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier)); }

        public static void SetInt(string key, int value) { Write(key, BitConverter.GetBytes(value)); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            byte[] data = Read(key);
            return data == null ? defaultValue : BitConverter.ToInt32(data, 0);
        }
        public static void SetBool(string key, bool value) { SetInt(key, value ? 1 : 0); }
        public static bool GetBool(string key, bool defaultValue = false) { return GetInt(key, defaultValue ? 1 : 0) == 1; }
        public static void Save() { PlayerPrefs.Save(); }

        /// <summary>Removes every value stored through ObscuredPrefs, and nothing else.</summary>
        public static void DeleteAll()
        {
            // The kit's ObscuredPrefs.DeleteAll clears all of PlayerPrefs, plain keys included;
            // this one leaves every key without the prefix.
            foreach (string key in PlayerPrefs.Keys.Where(k => k.StartsWith(KeyPrefix)).ToList()) PlayerPrefs.DeleteKey(key);
        }

        static string StoredKey(string key) { return KeyPrefix + Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(key))); }

        /// <summary>Layout before encryption: value bytes, device id hash, checksum of both.</summary>
        static void Write(string key, byte[] value)
        {
            if (deviceIdHash == 0) ForceLockToDeviceInit();
            byte[] plain = value.Concat(BitConverter.GetBytes(deviceIdHash)).ToArray();
            plain = plain.Concat(BitConverter.GetBytes(Hash(plain))).ToArray();
            PlayerPrefs.SetString(StoredKey(key), Convert.ToBase64String(Xor(plain)));
        }
        static byte[] Read(string key)
        {
            string stored = PlayerPrefs.GetString(StoredKey(key), null);
            if (stored == null) return null;
            byte[] plain;
            try { plain = Xor(Convert.FromBase64String(stored)); }
            catch (FormatException) { plain = new byte[0]; }
            if (plain.Length != 12 || Hash(plain.Take(8).ToArray()) != BitConverter.ToInt32(plain, 8))
            {
                Report(ref onAlterationDetected);
                return null;
            }
            if (deviceIdHash == 0) ForceLockToDeviceInit();
            if (lockToDevice != DeviceLockLevel.None && BitConverter.ToInt32(plain, 4) != deviceIdHash)
            {
                Report(ref onPossibleForeignSavesDetected);
                if (lockToDevice == DeviceLockLevel.Strict) return null;
            }
            return plain.Take(4).ToArray();
        }
        static void Report(ref Action callback)
        {
            Action call = callback;
            callback = null;
            if (call != null) DetectorHost.Later(call);
        }

        static byte[] Xor(byte[] data)
        {
            var result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++) result[i] = (byte)(data[i] ^ cryptoKey[i % cryptoKey.Length]);
            return result;
        }
        static int Hash(byte[] data)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (byte b in data) h = (h ^ b) * 16777619;
                return h == 0 ? 1 : h;
            }
        }
    }
}
