/*
 * Declares managed mirrors of native Active Directory shell structures and flag values so that
 * memory blocks passed in from native code can be marshaled and read; the types hold layout only
 * and have no behavior.
 */
using System;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography;
using Microsoft.ManagementConsole;

namespace AdExt
{
    /// <summary>
    /// Field order and the 32-bit widths set the marshaled layout, so reordering or resizing a
    /// field shifts every later field.
    /// </summary>
    internal struct DsDisplaySpecOptions
    {
        public uint dwSize;
        public uint dwFlags;
        /// <summary>
        /// These offsets locate strings elsewhere in the same native block rather than holding
        /// them, so a reader adds each offset to the block's base address.
        /// </summary>
        public uint offsetAttribPrefix;
        public uint offsetUserName;
        public uint offsetPassword;
        public uint offsetServer;
        public uint offsetServerConfigPath;
    }
    public struct DsObjectNames
    {
        public Guid clsidNamespace;
        public uint cItems;
        /// <summary>
        /// SizeConst of one means marshaling copies only the first entry; when cItems exceeds one,
        /// later entries must be read from native memory in steps of the DsObject size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public DsObject[] aObjects;
    }

    public struct DsObject
    {
        public int dwFlags;
        public int dwProviderFlags;
        public int offsetName;
        public int offsetClass;
    }

    [Flags]
    internal enum DsObjectProviderFlags : uint
    {
        Advanced = 0x10U,
    }

    public enum DsDisplaySpecFlags : uint
    {
        HASUSERANDSERVERINFO = 0x01U,
        SIMPLEAUTHENTICATE = 0x02U,
        DONTSIGNSEAL = 0x04U,
        DSAVAILABLE = 0x40000000U,
    }

    [Flags]
    internal enum DsObjectFlags : uint
    {
        IsContainer = 0x01U,
        ReadOnlyPages = 0x80000000U,
    }

    /// <summary>
    /// The values follow the ADSI type numbering, so renumbering members would break matches
    /// against native values.
    /// </summary>
    internal enum ADSTYPE
    {
        ADSTYPE_INVALID = 0,
        ADSTYPE_DN_STRING = 1,
        ADSTYPE_CASE_EXACT_STRING = 2,
        ADSTYPE_CASE_IGNORE_STRING = 3,
        ADSTYPE_PRINTABLE_STRING = 4,
        ADSTYPE_NUMERIC_STRING = 5,
        ADSTYPE_BOOLEAN = 6,
        ADSTYPE_INTEGER = 7,
        ADSTYPE_OCTET_STRING = 8,
        ADSTYPE_UTC_TIME = 9,
        ADSTYPE_LARGE_INTEGER = 10,
        ADSTYPE_PROV_SPECIFIC = 11,
        ADSTYPE_OBJECT_CLASS = 12,
        ADSTYPE_CASEIGNORE_LIST = 13,
        ADSTYPE_OCTET_LIST = 14,
        ADSTYPE_PATH = 15,
        ADSTYPE_POSTALADDRESS = 16,
        ADSTYPE_TIMESTAMP = 17,
        ADSTYPE_BACKLINK = 18,
        ADSTYPE_TYPEDNAME = 19,
        ADSTYPE_HOLD = 20,
        ADSTYPE_NETADDRESS = 21,
        ADSTYPE_REPLICAPOINTER = 22,
        ADSTYPE_FAXNUMBER = 23,
        ADSTYPE_EMAIL = 24,
        ADSTYPE_NT_SECURITY_DESCRIPTOR = 25,
        ADSTYPE_UNKNOWN = 26,
        ADSTYPE_DN_WITH_BINARY = 27,
        ADSTYPE_DN_WITH_STRING = 28
    }
}
