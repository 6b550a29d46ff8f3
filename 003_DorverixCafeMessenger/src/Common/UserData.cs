namespace Dorverix.CafeMessenger.Common
{
    /// <summary>
    /// A user row of the local user database (IUserDbService); nothing in the program fills one.
    /// </summary>
    public class UserData
    {
    }

    /// <summary>
    /// A group (team) row of the local team database (ITeamDbService).
    /// </summary>
    public class TeamData
    {
    }

    /// <summary>
    /// A member row of a team in the local team database (ITeamDbService).
    /// </summary>
    public class TeamMemberData
    {
    }
}
