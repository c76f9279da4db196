/*
 * Checks the interop layouts by writing raw bytes where native code would put each field, copying
 * them to unmanaged memory and reading them back through the marshaller. String fields are byte
 * offsets from the block start, resolved by adding them to the pointer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace AdExt
{
    public class InteropTests
    {
        /// <summary>
        /// Writes a 4-byte value in the machine's byte order; the zeroed array around it supplies
        /// string terminators.
        /// </summary>
        private static void Put(byte[] b, int at, uint v) => BitConverter.GetBytes(v).CopyTo(b, at);

        /// <summary>
        /// The caller owns the returned memory and must release it with Marshal.FreeHGlobal, as
        /// each test does.
        /// </summary>
        private static IntPtr Native(byte[] b)
        {
            IntPtr p = Marshal.AllocHGlobal(b.Length);
            Marshal.Copy(b, 0, p, b.Length);
            return p;
        }

        [Fact]
        public void ReadsObjectsHandedOver()
        {
            var clsid = Guid.NewGuid();
            var b = new byte[160];
            clsid.ToByteArray().CopyTo(b, 0);
            Put(b, 16, 2);
            Put(b, 20, 0x80000001);
            Put(b, 24, 0x10);
            string[] s = { "LDAP://A", "user", "LDAP://B", "group" };
            for (int i = 0; i < 4; i++)
            {
                // Writes the offsets at 28, 32, 44 and 48: name then class of each entry.
                Put(b, 28 + 16 * (i / 2) + 4 * (i % 2), (uint)(64 + 24 * i));
                Encoding.Unicode.GetBytes(s[i]).CopyTo(b, 64 + 24 * i);
            }
            IntPtr p = Native(b);
            var names = Marshal.PtrToStructure<DsObjectNames>(p);
            DsObject a = names.aObjects[0], c = Marshal.PtrToStructure<DsObject>(p + Marshal.SizeOf<DsObjectNames>());
            Assert.Equal(clsid, names.clsidNamespace);
            Assert.Equal(2u, names.cItems);
            Assert.Equal(DsObjectFlags.IsContainer | DsObjectFlags.ReadOnlyPages, (DsObjectFlags)(uint)a.dwFlags);
            Assert.Equal(DsObjectProviderFlags.Advanced, (DsObjectProviderFlags)a.dwProviderFlags);
            Assert.Equal(s, new[] { a.offsetName, a.offsetClass, c.offsetName, c.offsetClass }.Select(o => Marshal.PtrToStringUni(p + o)));
            Marshal.FreeHGlobal(p);
        }

        [Fact]
        public void ReadsDisplaySpecOptions()
        {
            var b = new byte[112];
            // A dwSize of 28 covers two 4-byte header fields and five 4-byte offsets, so the
            // strings at 32 through 96 lie past the structure.
            Put(b, 0, 28);
            Put(b, 4, 0x40000001);
            string[] s = { "admin", "ann", "pw", "dc1", "cfg" };
            for (int i = 0; i < 5; i++)
            {
                Put(b, 8 + 4 * i, (uint)(32 + 16 * i));
                Encoding.Unicode.GetBytes(s[i]).CopyTo(b, 32 + 16 * i);
            }
            IntPtr p = Native(b);
            var o = Marshal.PtrToStructure<DsDisplaySpecOptions>(p);
            Assert.Equal(28u, o.dwSize);
            Assert.Equal(DsDisplaySpecFlags.HASUSERANDSERVERINFO | DsDisplaySpecFlags.DSAVAILABLE, (DsDisplaySpecFlags)o.dwFlags);
            Assert.Equal(s, new[] { o.offsetAttribPrefix, o.offsetUserName, o.offsetPassword, o.offsetServer, o.offsetServerConfigPath }
                .Select(x => Marshal.PtrToStringUni(p + (int)x)));
            Marshal.FreeHGlobal(p);
        }

        [Fact]
        public void AdsTypesRunZeroToTwentyEightInDeclaredOrder()
        {
            // An enum's members are its public static fields; the test expects 29 values, 0 to 28,
            // in the order reflection lists them.
            var values = typeof(ADSTYPE).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (int)f.GetValue(null));
            Assert.Equal(Enumerable.Range(0, 29), values);
        }
    }
}
