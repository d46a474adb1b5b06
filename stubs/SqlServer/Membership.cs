// Stand-in for Microsoft SQL Server: what aspnet_regsql installs for ASP.NET membership, reduced to
// the tables and the procedures that Mono's SqlMembershipProvider calls on the site's paths.
namespace SqlServer;

sealed partial class Engine
{
    const string MembershipSchema = @"
CREATE TABLE aspnet_Applications (ApplicationName nvarchar(256) NOT NULL, LoweredApplicationName nvarchar(256) NOT NULL,
    ApplicationId uniqueidentifier NOT NULL PRIMARY KEY, Description nvarchar(256) NULL);
CREATE TABLE aspnet_Users (ApplicationId uniqueidentifier NOT NULL, UserId uniqueidentifier NOT NULL PRIMARY KEY,
    UserName nvarchar(256) NOT NULL, LoweredUserName nvarchar(256) NOT NULL, MobileAlias nvarchar(16) NULL,
    IsAnonymous bit NOT NULL DEFAULT 0, LastActivityDate datetime NOT NULL);
CREATE TABLE aspnet_Membership (ApplicationId uniqueidentifier NOT NULL, UserId uniqueidentifier NOT NULL PRIMARY KEY,
    Password nvarchar(128) NOT NULL, PasswordFormat int NOT NULL, PasswordSalt nvarchar(128) NOT NULL,
    Email nvarchar(256) NULL, LoweredEmail nvarchar(256) NULL, PasswordQuestion nvarchar(256) NULL, PasswordAnswer nvarchar(128) NULL,
    IsApproved bit NOT NULL, IsLockedOut bit NOT NULL, CreateDate datetime NOT NULL, LastLoginDate datetime NOT NULL,
    LastPasswordChangedDate datetime NOT NULL, LastLockoutDate datetime NOT NULL, FailedPasswordAttemptCount int NOT NULL,
    FailedPasswordAnswerAttemptCount int NOT NULL, Comment ntext NULL);
CREATE TABLE aspnet_SchemaVersions (Feature nvarchar(128) NOT NULL, CompatibleSchemaVersion nvarchar(128) NOT NULL,
    IsCurrentVersion bit NOT NULL, PRIMARY KEY (Feature, CompatibleSchemaVersion));
INSERT INTO aspnet_SchemaVersions VALUES ('common', '1', 1);
INSERT INTO aspnet_SchemaVersions VALUES ('membership', '1', 1)";

    const string UserOfApplication = @" FROM aspnet_Applications a JOIN aspnet_Users u ON u.ApplicationId = a.ApplicationId
    JOIN aspnet_Membership m ON m.UserId = u.UserId WHERE a.LoweredApplicationName = LOWER(@applicationname) AND u.LoweredUserName = LOWER(@username)";

    static readonly Dictionary<string, Func<Engine, Dictionary<string, object>, ProcResult>> Builtins =
        new Dictionary<string, Func<Engine, Dictionary<string, object>, ProcResult>>(StringComparer.OrdinalIgnoreCase)
        {
            ["aspnet_CheckSchemaVersion"] = (e, p) => new ProcResult
            {
                Return = e.Scalar("SELECT count(*) FROM aspnet_SchemaVersions WHERE Feature = LOWER(@feature) AND CompatibleSchemaVersion = @compatibleschemaversion", p) > 0 ? 0 : 1
            },
            ["aspnet_Membership_CreateUser"] = CreateUser,
            ["aspnet_Membership_GetUserByName"] = (e, p) =>
            {
                var found = e.Run(@"SELECT m.Email, m.PasswordQuestion, m.Comment, m.IsApproved, m.CreateDate, m.LastLoginDate, u.LastActivityDate,
                    m.LastPasswordChangedDate, u.UserId, m.IsLockedOut, m.LastLockoutDate" + UserOfApplication, p)[0];
                if (found.Rows.Count > 0 && p.TryGetValue("@updatelastactivity", out object update) && update is true)
                    e.Run("UPDATE aspnet_Users SET LastActivityDate = @currenttimeutc WHERE UserId = @userid",
                        new Dictionary<string, object> { ["@currenttimeutc"] = p["@currenttimeutc"], ["@userid"] = found.Rows[0][8] });
                return new ProcResult { Results = { found }, Return = found.Rows.Count > 0 ? 0 : -1 };
            },
            ["aspnet_Membership_GetPasswordWithFormat"] = (e, p) =>
            {
                var found = e.Run(@"SELECT m.Password, m.PasswordFormat, m.PasswordSalt, m.FailedPasswordAttemptCount,
                    m.FailedPasswordAnswerAttemptCount, m.IsApproved, m.LastLoginDate, u.LastActivityDate" + UserOfApplication, p)[0];
                return new ProcResult { Results = { found }, Return = found.Rows.Count > 0 ? 0 : 1 };
            },
            ["aspnet_Membership_UpdateUserInfo"] = (e, p) =>
            {
                if (e.Scalar("SELECT count(*)" + UserOfApplication, p) == 0)
                    return new ProcResult { Return = 1 };
                // Failed attempts only raise the counter here, while the aspnet_regsql procedure
                // also locks the user out once failures within the attempt window reach the
                // maximum, and restarts the count when the window has passed.
                string change = p["@ispasswordcorrect"] is true
                    ? "FailedPasswordAttemptCount = 0" + (p["@updatelastloginactivitydate"] is true ? ", LastLoginDate = @currenttimeutc" : "")
                    : "FailedPasswordAttemptCount = FailedPasswordAttemptCount + 1";
                e.Run("UPDATE aspnet_Membership SET " + change + " WHERE UserId IN (SELECT u.UserId" + UserOfApplication + ")", p);
                return new ProcResult();
            },
        };

    long Scalar(string sql, Dictionary<string, object> parameters) => Convert.ToInt64(Run(sql, parameters)[0].Rows[0][0]);

    static ProcResult CreateUser(Engine e, Dictionary<string, object> p)
    {
        if (e.Scalar("SELECT count(*) FROM aspnet_Applications WHERE LoweredApplicationName = LOWER(@applicationname)", p) == 0)
            e.Run("INSERT INTO aspnet_Applications VALUES (@applicationname, LOWER(@applicationname), @applicationid, NULL)",
                new Dictionary<string, object>(p) { ["@applicationid"] = Guid.NewGuid() });
        if (e.Scalar("SELECT count(*)" + UserOfApplication, p) > 0)
            return new ProcResult { Return = 6 };
        if (p["@uniqueemail"] is true && e.Scalar("SELECT count(*) FROM aspnet_Membership WHERE LoweredEmail = LOWER(@email)", p) > 0)
            return new ProcResult { Return = 7 };
        p["@userid"] ??= Guid.NewGuid();
        if (e.Scalar("SELECT count(*) FROM aspnet_Users WHERE UserId = @userid", p) > 0)
            return new ProcResult { Return = 10 };
        e.Run(@"INSERT INTO aspnet_Users (ApplicationId, UserId, UserName, LoweredUserName, LastActivityDate)
            SELECT ApplicationId, @userid, @username, LOWER(@username), @createdate FROM aspnet_Applications WHERE LoweredApplicationName = LOWER(@applicationname)", p);
        e.Run(@"INSERT INTO aspnet_Membership SELECT ApplicationId, @userid, @password, @passwordformat, @passwordsalt, @email, LOWER(@email),
            @passwordquestion, @passwordanswer, @isapproved, 0, @createdate, @createdate, @createdate, '1754-01-01 00:00:00.000', 0, 0, NULL
            FROM aspnet_Applications WHERE LoweredApplicationName = LOWER(@applicationname)", p);
        var result = new ProcResult();
        result.Outputs["@userid"] = p["@userid"];
        return result;
    }
}
