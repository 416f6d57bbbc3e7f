/// <summary>
/// Defines integer-backed status and option codes. Applying and process states share the values 1
/// to 5, audit uses 1, 0 and -1, and the comment and voting settings start at 0.
/// </summary>
public enum ApplyingStatus
{
    Normal = 1,
    UserCancel = 2,
    UserUpdate = 3,
    AdminCancel = 4,
    AdminUpdate = 5
}

public enum AuditStatus
{
    Pass = 1,
    Wait = 0,
    Deny = -1
}

public enum CommentSet
{
    NotAllow = 0,
    Allow = 1,
    Audit = 2
}

public enum ProcessStatus
{
    Normal = 1,
    UserCancel = 2,
    UserUpdate = 3,
    AdminCancel = 4,
    AdminUpdate = 5
}

public enum VotingLimit
{
    IP = 0,
    IP24 = 1,
    Pcname = 2,
    Pcname24 = 3
}

public enum VotingStatus
{
    Closed = 0,
    Opening = 1,
    Auditing = 2
}
