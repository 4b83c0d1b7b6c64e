/*
 * Holds a compiled permission block. The ids and Mode are nullable unsigned integers, so any of
 * them may be absent. ExecUser, User and Group are kept as plain strings. All values are set once
 * in the constructor.
 */
namespace Ntp.Analyzer.Config.Node
{
    public sealed class PermissionConfiguration
    {
        public PermissionConfiguration(string name, uint? appUserId, string execUser, uint? fileUserId,
            string user, uint? groupId, string group, uint? mode)
        {
            Name = name;
            AppUserId = appUserId;
            ExecUser = execUser;
            FileUserId = fileUserId;
            User = user;
            GroupId = groupId;
            Group = group;
            Mode = mode;
        }

        public string Name { get; }
        public uint? AppUserId { get; }
        public string ExecUser { get; }
        public uint? FileUserId { get; }
        public string User { get; }
        public uint? GroupId { get; }
        public string Group { get; }
        public uint? Mode { get; }
    }
}
