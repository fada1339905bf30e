using System.Collections.Generic;
using System.Configuration;

namespace ValteMex.NetFlowRealtime.UI
{
    /// <summary>
    /// The capture files last started or opened, newest first, kept between runs.
    /// </summary>
    public sealed class RecentFileList : ApplicationSettingsBase
    {
        private const int MaxFiles = 5;

        [UserScopedSetting]
        public List<string> Files
        {
            get { return (List<string>)this["Files"] ?? new List<string>(); }
        }

        public void Add(string path)
        {
            var files = Files;
            files.Remove(path);
            files.Insert(0, path);
            if (files.Count > MaxFiles)
                files.RemoveAt(MaxFiles);
            this["Files"] = files;
        }
    }
}
