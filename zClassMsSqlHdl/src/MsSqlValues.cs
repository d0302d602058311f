/*
 * Groups a connect file path, key and init vector bytes, a connection name, and a
 * multiple-active-result-sets flag that can also be null.
 */
using System;

namespace zClassMsSqlHdl
{
    public class MsSqlValues
    {
        public string ConnectFile { get; set; }
        public byte[] Key { get; set; }
        public byte[] InitVector { get; set; }
        public string ConnectionName { get; set; }
        public Nullable<bool> MultipleActiveResultSets { get; set; }
    }
}
