/*
 * Computes a 64-bit token from the assembly's identity and the metadata tokens of its own nested
 * types, and caches it in encrypted form. ComputeIntegrityToken first requires that both the
 * calling assembly and the method three frames up belong to this assembly. Under a lock on the
 * shared CipherState, it decrypts the cached value; zero means not yet computed, so it hashes the
 * key token, the name and two metadata-derived integers, then stores the result through Encrypt.
 * The seed classes call each other in a chain that always ends at ComputeSeedC.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static class IntegrityGuard
{
    /// <summary>
    /// Shared cache for the token; every read and write happens inside lock(state). Its constructor
    /// encrypts zero, which serves as the not-yet-computed marker.
    /// </summary>
    private static CipherState state = new CipherState();
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long ComputeIntegrityToken()
    {
        // Refused callers get 0 rather than an exception.
        if (Assembly.GetCallingAssembly() != typeof(IntegrityGuard).Assembly || !IsTrustedCaller()) return 0L;
        ulong v;
        List<byte> bin;
        long key;
        byte[] publicKey;
        int i, j, m;
        AssemblyName an;
        Assembly asm;
        int count;
        long result;
        lock (state)
        {
            key = state.Decrypt();
            // return if hashing saved
            if (key == 0)
            {
                // calculating hash
                asm = Assembly.GetExecutingAssembly();
                bin = new List<byte>();
                try { an = asm.GetName(); }
                catch { an = new AssemblyName(asm.FullName); }
                publicKey = an.GetPublicKeyToken();
                // An empty token array is treated like no token, so an assembly without one
                // contributes only its UTF-16 name.
                if (publicKey != null) if (publicKey.Length == 0) publicKey = null;
                if (publicKey != null) bin.AddRange(publicKey);
                bin.AddRange(Encoding.Unicode.GetBytes(an.Name));
                j = GetTypeToken(typeof(IntegrityGuard));
                m = SeedDeriverE.ComputeSeedE();
                // Bytes of j and m are interleaved in a fixed order; changing that order changes
                // the hash.
                bin.Add((byte)(j >> 16));
                bin.Add((byte)m);
                bin.Add((byte)(j >> 24));
                bin.Add((byte)(m >> 8));
                bin.Add((byte)(j >> 8));
                bin.Add((byte)(m >> 24));
                bin.Add((byte)j);
                bin.Add((byte)(m >> 16));
                count = bin.Count;
                v = 0UL;
                // Each byte is added, mixed by a shift-add and a shift-xor, then cleared. For
                // example, a single byte 1 gives v = 1, then 1048577, then 1048577 ^ 256 =
                // 1048833.
                for (i = 0; i != count; ++i)
                {
                    v += bin[i];
                    v += v << 20;
                    v ^= v >> 12;
                    bin[i] = (byte)0;
                }
                // Final mixing spreads low bits upward before the XOR with a fixed constant.
                v += v << 6;
                v ^= v >> 22;
                v += v << 30;
                key = (long)v;
                key ^= -3038871636611740502L;
                state.Encrypt(key);
            }
            // return hash
            result = key;
        }
        return result;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool IsTrustedCaller()
    {
        if (!IsCallerInAssembly()) return false;
        return true;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    static bool IsCallerInAssembly()
    {
        // Frame 0 is this method, 1 is IsTrustedCaller, 2 is the guarded method and 3 is its
        // caller. NoInlining on each of them keeps this count stable.
        StackTrace trace = new StackTrace();
        StackFrame frame = trace.GetFrame(3);
        MethodBase method = frame == null ? null : frame.GetMethod();
        Type declaringType = method == null ? null : method.DeclaringType;
        // A frame declared by RuntimeMethodHandle is refused, as is a missing frame, method or
        // declaring type.
        if (declaringType == typeof(RuntimeMethodHandle)) return false;
        if (declaringType == null) return false;
        if (declaringType.Assembly != typeof(IntegrityGuard).Assembly) return false;
        return true;
    }
    #region Hash Helper
    /// <summary>
    /// Returns the type's metadata token, which depends on where the type sits in the assembly's
    /// metadata.
    /// </summary>
    static int GetTypeToken(Type tp)
    {
        return tp.MetadataToken;
    }
    #endregion
    #region Seed derivation
    private sealed class SeedDeriverA
    {
        public SeedDeriverA()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedA()
        {
            return MixHelpers.MixXorSub(GetTypeToken(typeof(SeedDeriverA)),
                MixHelpers.MixFold(
                    MixHelpers.MixSubXor(GetTypeToken(typeof(SeedDeriverD)), GetTypeToken(typeof(SeedDeriverE))),
                    MixHelpers.MixFold(GetTypeToken(typeof(SeedDeriverF)) ^ 495592101, SeedDeriverD.ComputeSeedD())));
        }
    }
    private sealed class SeedDeriverB
    {
        public SeedDeriverB()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedB()
        {
            return MixHelpers.MixXorSub(GetTypeToken(typeof(SeedDeriverF)),
                GetTypeToken(typeof(SeedDeriverC)) ^ MixHelpers.MixSubXor(GetTypeToken(typeof(SeedDeriverB)),
                    MixHelpers.MixFold(GetTypeToken(typeof(SeedDeriverA)), SeedDeriverC.ComputeSeedC())));
        }
    }
    /// <summary>
    /// Holds the cached token as two encrypted 32-bit halves, using a 32-round XTEA-style cipher
    /// with a fixed key.
    /// </summary>
    private sealed class CipherState
    {
        private int low;
        private int high;
        internal CipherState()
        {
            Encrypt(0L);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal long Decrypt()
        {
            // Refused callers get a fixed non-zero value instead of the cached token.
            if (Assembly.GetCallingAssembly() != typeof(CipherState).Assembly) return 2918384L;
            if (!IsTrustedCaller()) return 2918384L;
            // The key words are rebuilt on each call and cleared afterwards. They must match
            // Encrypt exactly, or decryption yields a different value.
            int[] key = { 0x01010101, 0x02020202, 0x03030303, 0x04040404 };
            int v0 = low;
            int v1 = high;
            int sum, i, n;
            ulong result;
            int delta = unchecked((int)0x9E3779B9);
            // Decryption starts from 32 times delta modulo 2^32, the sum Encrypt ends with, and
            // runs the rounds backward, undoing v1 before v0 in each round.
            sum = unchecked((int)0xC6EF3720);
            for (n = 0; n != 32; n++)
            {
                v1 -= (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + key[(sum >> 11) & 3]);
                sum -= delta;
                v0 -= (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key[sum & 3]);
            }
            for (i = 0; i != 4; i++) key[i] = 0;
            // The high half comes from v1 and the low half from v0; the uint cast stops v0's sign
            // from filling the upper 32 bits.
            result = (ulong)v1 << 32;
            result |= (uint)v0;
            return (long)result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Encrypt(long value)
        {
            if (Assembly.GetCallingAssembly() != typeof(CipherState).Assembly) return;
            if (!IsTrustedCaller()) return;
            int[] key = { 0x01010101, 0x02020202, 0x03030303, 0x04040404 };
            int v0, v1, sum, i, n;
            int delta = unchecked((int)0x9E3779B9);
            // The long is split into a low word v0 and a high word v1, the reverse of how Decrypt
            // rebuilds it.
            v0 = (int)value;
            v1 = (int)(value >> 32);
            sum = 0;
            for (n = 0; n != 32; n++)
            {
                v0 += (((v1 << 4) ^ (v1 >> 5)) + v1) ^ (sum + key[sum & 3]);
                sum += delta;
                v1 += (((v0 << 4) ^ (v0 >> 5)) + v0) ^ (sum + key[(sum >> 11) & 3]);
            }
            for (i = 0; i != 4; i++) key[i] = 0;
            low = v0;
            high = v1;
        }
    }
    private sealed class SeedDeriverC
    {
        public SeedDeriverC()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedC()
        {
            // Uses only type tokens and calls no other seed method, so every seed chain stops
            // here.
            return MixHelpers.MixFold(GetTypeToken(typeof(SeedDeriverC)),
                MixHelpers.MixXorSub(GetTypeToken(typeof(SeedDeriverE)),
                    MixHelpers.MixSubXor(GetTypeToken(typeof(SeedDeriverB)),
                        MixHelpers.MixFold(GetTypeToken(typeof(SeedDeriverF)),
                            MixHelpers.MixXorSub(GetTypeToken(typeof(SeedDeriverD)), GetTypeToken(typeof(SeedDeriverA)))))));
        }
    }
    /// <summary>
    /// Integer mixers used only by the seed classes; they combine tokens with fixed offsets and
    /// XORs.
    /// </summary>
    private static class MixHelpers
    {
        internal static int MixXorSub(int a, int b)
        {
            return a ^ (b + 1570931751);
        }
        internal static int MixSubXor(int a, int b)
        {
            return (a - 953216927) ^ (b - 1995674630);
        }
        internal static int MixFold(int a, int b)
        {
            return a ^ ((b - 626428097) ^ (a - b));
        }
    }
    private sealed class SeedDeriverD
    {
        public SeedDeriverD()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedD()
        {
            // Reaches ComputeSeedB twice: directly, and again inside ComputeSeedF.
            return MixHelpers.MixSubXor(
                MixHelpers.MixSubXor(SeedDeriverF.ComputeSeedF(), MixHelpers.MixXorSub(GetTypeToken(typeof(SeedDeriverD)), SeedDeriverB.ComputeSeedB())),
                GetTypeToken(typeof(SeedDeriverA)));
        }
    }
    private sealed class SeedDeriverE
    {
        public SeedDeriverE()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedE()
        {
            // This seed supplies m. Through ComputeSeedA it reaches every other seed method.
            return MixHelpers.MixFold(
                MixHelpers.MixSubXor(GetTypeToken(typeof(SeedDeriverB)), MixHelpers.MixFold(GetTypeToken(typeof(SeedDeriverE)), GetTypeToken(typeof(SeedDeriverD)))),
                SeedDeriverA.ComputeSeedA());
        }
    }
    private sealed class SeedDeriverF
    {
        public SeedDeriverF()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ComputeSeedF()
        {
            return MixHelpers.MixFold(
                MixHelpers.MixXorSub(SeedDeriverB.ComputeSeedB() ^ 527758446, GetTypeToken(typeof(SeedDeriverC))),
                MixHelpers.MixSubXor(GetTypeToken(typeof(SeedDeriverE)) ^ GetTypeToken(typeof(SeedDeriverA)), -1140288355));
        }
    }
    #endregion
}
