using System;
using System.Runtime.InteropServices;

namespace zClassUNCConnect
{
    /// <summary>
    /// Connects and disconnects a share (UNC path) through the Windows networking API
    /// (netapi32 NetUseAdd level 2 and NetUseDel). iLastError holds the return code of the last
    /// call, for example 1219 (already connected with other credentials) or 2250 (not connected).
    /// </summary>
    public class UNCAccess
    {
        /// <summary>
        /// Field order and Unicode strings must match the native USE_INFO_2 layout, or the API
        /// reads the wrong fields.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct USE_INFO_2
        {
            public string ui2_local;
            public string ui2_remote;
            public string ui2_password;
            public uint ui2_status;
            public uint ui2_asg_type;
            public uint ui2_refcount;
            public uint ui2_usecount;
            public string ui2_username;
            public string ui2_domainname;
        }

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int NetUseAdd(string UncServerName, uint Level, ref USE_INFO_2 Buf, out uint ParmError);

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int NetUseDel(string UncServerName, string UseName, uint ForceCond);

        /// <summary>
        /// The wildcard connects to whatever resource type the share offers.
        /// </summary>
        private const uint USE_WILDCARD = 0xFFFFFFFF;
        /// <summary>
        /// Value 2 closes any open files on the connection and then deletes it.
        /// </summary>
        private const uint USE_LOTS_OF_FORCE = 2;

        public int iLastError;

        public bool login(string sUNCPath, string sUser, string sDomain, string sPassword)
        {
            // ui2_local stays null, so no drive letter is mapped.
            USE_INFO_2 useInfo = new USE_INFO_2
            {
                ui2_remote = sUNCPath,
                ui2_username = sUser,
                ui2_domainname = sDomain,
                ui2_password = sPassword,
                ui2_asg_type = USE_WILDCARD,
                ui2_usecount = 1
            };
            uint paramErrorIndex;
            // A null server name means the local computer. Level 2 tells the API that Buf is a
            // USE_INFO_2. paramErrorIndex is not evaluated.
            iLastError = NetUseAdd(null, 2, ref useInfo, out paramErrorIndex);
            return iLastError == 0;
        }

        public bool NetUseDelete(string sUNCPath)
        {
            iLastError = NetUseDel(null, sUNCPath, USE_LOTS_OF_FORCE);
            return iLastError == 0;
        }
    }
}
