/*
 * Looks up numeric user and group ids by name through libc's getpwnam and getgrnam, then reads the
 * id from the returned record, giving null for an unknown name.
 */
using System;
using System.Runtime.InteropServices;

namespace Ntp.Common.IO
{
    public static class Permission
    {
        public static uint? GetUserId(string name)
        {
            return ReadId(getpwnam(name));
        }

        public static uint? GetGroupId(string name)
        {
            return ReadId(getgrnam(name));
        }

        // In both struct passwd and struct group the id follows two pointers: name and password.
        private static uint? ReadId(IntPtr entry)
        {
            // libc returns a null pointer when no entry matches the name.
            if (entry == IntPtr.Zero)
                return null;

            // With 8-byte pointers the id sits 16 bytes in.
            return (uint)Marshal.ReadInt32(entry, 2 * IntPtr.Size);
        }

        [DllImport("libc")]
        private static extern IntPtr getpwnam(string name);

        [DllImport("libc")]
        private static extern IntPtr getgrnam(string name);
    }
}
