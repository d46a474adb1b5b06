/*
 * Registration, login and logout tests that drive the running site through the Browser helper and
 * check what the master page shows. Each test takes a new name from Browser.NewName, so users left
 * from earlier runs do not collide.
 */
namespace NorleRio.Tests;

public class AccountTests
{
    [Fact]
    public void Registration_LogsTheNewUserInAndSendsHimHome()
    {
        string name = Browser.NewName("reg");
        var b = Browser.Registered(name);
        Assert.Contains("Přihlášen: " + name, b.Html);

        // A user who is already logged in is sent from the registration page to Default.aspx.
        b.Get("Registration/RegUser.aspx");
        Assert.EndsWith("/Default.aspx", b.Url.AbsolutePath);
    }

    [Fact]
    public void Registration_RefusesATakenName()
    {
        string name = Browser.NewName("taken");
        Browser.Registered(name);
        var b = new Browser().Get("Registration/RegUser.aspx").Submit("StepNextButtonButton",
            ("UserName", name), ("Password", "jine123"), ("ConfirmPassword", "jine123"), ("Email", "jiny@example.cz"));
        Assert.Contains("Uživatel s tímto jménem již existuje.", b.Html);
    }

    [Fact]
    public void LoginAndLogout_ChangeWhatTheMasterShows()
    {
        string name = Browser.NewName("login");
        var b = Browser.Registered(name);
        // Clicking the login status control logs out, after which the master page offers the
        // registration link again.
        b.Get("Default.aspx").Click("LoginStatus1$ctl00");
        Assert.DoesNotContain("Přihlášen:", b.Html);
        Assert.Contains("Registration/RegUser.aspx", b.Html);

        // Logs back in with heslo123, the password this test relies on Browser.Registered having
        // set.
        b.Get("Login.aspx").Submit("LoginButton", ("UserName", name), ("Password", "heslo123"));
        Assert.Contains("Přihlášen: " + name, b.Html);
        Assert.Contains("User/UserProfile.aspx?User=" + name, b.Html);
        // An ordinary user gets the profile link but not the admin link.
        Assert.DoesNotContain("Admin/Default.aspx", b.Html);

        // A fresh browser logs in through the small login form on the home page, whose field names
        // carry the prefixes of the controls that contain it.
        b = new Browser().Get("Default.aspx").Submit("LoginMiniControl1$Login1$LoginButton",
            ("LoginMiniControl1$Login1$UserName", name), ("LoginMiniControl1$Login1$Password", "heslo123"));
        Assert.Contains("Přihlášen: " + name, b.Get("Default.aspx").Html);
    }

    [Fact]
    public void Login_RefusesAWrongPassword_AndShowsTheAdminLinkOnlyToAdmin()
    {
        string name = Browser.NewName("wrong");
        Browser.Registered(name);
        var b = new Browser().Get("Login.aspx").Submit("LoginButton", ("UserName", name), ("Password", "spatne99"));
        Assert.Contains("Přihlášení se nezdařilo.", b.Html);

        // Browser.Admin gives a browser logged in as the admin, who, unlike an ordinary user, sees
        // the admin link.
        Assert.Contains("Admin/Default.aspx", Browser.Admin().Get("Default.aspx").Html);
    }
}
