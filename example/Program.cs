/*
 * Packs argument pairs of name and class into an unmanaged block shaped like DSOBJECTNAMES, then
 * reads each object back from it and prints its name and class.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace AdExt
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            // The snap-in's part: a DSOBJECTNAMES block, its UTF-16 strings after the entries.
            int count = args.Length / 2, at = 20 + 16 * count;
            var block = new byte[at + Encoding.Unicode.GetByteCount(string.Concat(args)) + 2 * args.Length];
            BitConverter.GetBytes(count).CopyTo(block, 16);
            for (int i = 0; i < 2 * count; i++)
            {
                // Entry i/2 keeps its name offset 28 bytes and its class offset 32 bytes into the
                // block; each string's two terminating bytes stay zero from the new array.
                BitConverter.GetBytes(at).CopyTo(block, 28 + 16 * (i / 2) + 4 * (i % 2));
                at += Encoding.Unicode.GetBytes(args[i], 0, args[i].Length, block, at) + 2;
            }
            IntPtr p = Marshal.AllocHGlobal(block.Length);
            Marshal.Copy(block, 0, p, block.Length);

            // The extension's part: aObjects[0], then each further object past the struct.
            var names = Marshal.PtrToStructure<DsObjectNames>(p);
            for (int i = 0; i < names.cItems; i++)
            {
                DsObject o = i == 0 ? names.aObjects[0]
                    : Marshal.PtrToStructure<DsObject>(p + Marshal.SizeOf<DsObjectNames>() + (i - 1) * Marshal.SizeOf<DsObject>());
                Console.WriteLine("{0} ({1})", Marshal.PtrToStringUni(p + o.offsetName), Marshal.PtrToStringUni(p + o.offsetClass));
            }
            Marshal.FreeHGlobal(p);
        }
    }
}
