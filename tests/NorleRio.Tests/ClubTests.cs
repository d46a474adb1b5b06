/*
 * Tests for registering clubs, the club catalog and editing a club profile. Each test registers a
 * new club, named from Browser.NewName, with a freshly registered user, who becomes the club's
 * admin; the helpers below build the logo upload and post the registration form.
 */
namespace NorleRio.Tests;

public class ClubTests
{
    /// <summary>
    /// A PNG upload of the given size, used as the club logo.
    /// </summary>
    static Upload Image(int size = 0) => new Upload("logo.png", Browser.Png(size), "image/png");

    /// <summary>
    /// Posts only the club name; the returned browser is on the page the form leads to, the new
    /// profile when it succeeds or the form with its error otherwise.
    /// </summary>
    static Browser RegisterClub(Browser b, string club) => b.Get("Registration/RegCT.aspx").Submit("btnReg", ("textBoxNameCTProfile", club));

    [Fact]
    public void RegisterClub_CreatesItAndShowsItsProfile()
    {
        string club = "Klub " + Browser.NewName("reg");
        var b = RegisterClub(Browser.Registered(Browser.NewName("founder")), club);
        Assert.EndsWith("/ClubTeam/Profile.aspx", b.Url.AbsolutePath);
        Assert.Contains(">" + club + "<", b.Html);
    }

    [Fact]
    public void RegisterClub_RefusesLongOddOrTakenNames_AndSendsAnonymousUsersToLogin()
    {
        var b = Browser.Registered(Browser.NewName("rules"));
        // 51 characters is one over the 50 allowed.
        Assert.Contains("nesmí být delší než 50 znaků", RegisterClub(b, new string('a', 51)).Html);
        // The exclamation mark counts as a disallowed character, while the space in the other
        // names is accepted.
        Assert.Contains("Byly zadány nepovolené znaky", RegisterClub(b, "Klub!").Html);
        string club = "Klub " + Browser.NewName("taken");
        RegisterClub(b, club);
        // The second registration of the same name is refused.
        Assert.Contains("Tento klub/tým je již zaregistrován", RegisterClub(b, club).Html);

        var anonymous = new Browser().Get("Registration/RegCT.aspx");
        // Anonymous users are sent to the login page, which will return them to the registration
        // form.
        Assert.EndsWith("/Login.aspx", anonymous.Url.AbsolutePath);
        Assert.Contains("ReturnUrl=~/Registration/RegCT.aspx", anonymous.Url.Query);
    }

    [Fact]
    public void Catalog_ListsClubsAndOffersTheAddLink()
    {
        string club = "Klub " + Browser.NewName("cat");
        var b = RegisterClub(Browser.Registered(Browser.NewName("cat")), club).Get("Catalog.aspx");
        // The catalog link carries the club name unescaped, spaces included.
        Assert.Contains("ClubTeam/Profile.aspx?CTProfile=" + club + "\">" + club + "</a>", b.Html);
        // A new club starts in the Karate category, which the profile test checks too.
        Assert.Contains("(Karate)", b.Html);
        Assert.Contains("href=\"Registration/RegCT.aspx\"", b.Html);
        Assert.Contains("Login.aspx?ReturnUrl=~/Registration/RegCT.aspx", new Browser().Get("Catalog.aspx").Html);
    }

    [Fact]
    public void ClubProfile_ShowsDefaultsAndTheEditLinkOnlyToItsAdmin()
    {
        string club = "Klub " + Browser.NewName("view");
        var b = RegisterClub(Browser.Registered(Browser.NewName("admin")), club);
        // A new club has no logo and no description, so the defaults are shown.
        Assert.Contains("images/default_logo.png", b.Html);
        Assert.Contains("Popis není vyplněn", b.Html);
        Assert.Contains("Karate", b.Html);
        Assert.Contains("ProfileChange.aspx?CTProfile=" + club, b.Html);

        // Another logged-in user sees the profile without the edit link.
        var other = Browser.Registered(Browser.NewName("guest")).Get("ClubTeam/Profile.aspx?CTProfile=" + club);
        Assert.DoesNotContain("ProfileChange.aspx", other.Html);
        // The test needs a club named Tom & Jerry to exist already; the name is escaped in the URL
        // and HTML-encoded on the page.
        Assert.Contains(">Tom &amp; Jerry<", other.Get("ClubTeam/Profile.aspx?CTProfile=" + Uri.EscapeDataString("Tom & Jerry")).Html);
    }

    [Fact]
    public void ClubProfileChange_SetsLogoStyleWebAndDescription()
    {
        string club = "Klub " + Browser.NewName("edit"), change = "ClubTeam/ProfileChange.aspx?CTProfile=" + club;
        var b = RegisterClub(Browser.Registered(Browser.NewName("editor")), club);
        // Each change loads the edit page afresh and posts one field together with the button that
        // saves it.
        b.Get(change).Click("LinkButtonLoadAvatar", ("FileUploadNewLogo", Image()));
        b.Get(change).Click("ComboBoxCategories", ("ComboBoxCategories", "Judo"));
        b.Get(change).Click("LinkButtonSaveWWW", ("TextBoxWWW", "http://klub.example.cz"));
        b.Get(change).Click("LinkButtonChangeDescription", ("LiteEditor", "Trénujeme každý den."));

        b.Get("ClubTeam/Profile.aspx?CTProfile=" + club);
        // An uploaded logo is stored as images/logos/<club>/<club>.png, whatever the upload was
        // called.
        Assert.Contains("images/logos/" + club + "/" + club + ".png", b.Html);
        Assert.Contains("Judo", b.Html);
        Assert.Contains("http://klub.example.cz", b.Html);
        Assert.Contains("Trénujeme každý den.", b.Html);

        // Removing the logo brings back the default image.
        b.Get(change).Click("LinkButtonRemoveLogo");
        Assert.Contains("images/default_logo.png", b.Get("ClubTeam/Profile.aspx?CTProfile=" + club).Html);
    }

    [Fact]
    public void ClubProfileChange_RefusesALogoOver200kBOrNotAnImage_AndTurnsAwayOtherUsers()
    {
        string club = "Klub " + Browser.NewName("big"), change = "ClubTeam/ProfileChange.aspx?CTProfile=" + club;
        var b = RegisterClub(Browser.Registered(Browser.NewName("big")), club);
        // 200001 bytes is one over the 200 kB limit; the refused logo leaves the default in place.
        b.Get(change).Click("LinkButtonLoadAvatar", ("FileUploadNewLogo", Image(200001)));
        Assert.Contains("images/default_logo.png", b.Get("ClubTeam/Profile.aspx?CTProfile=" + club).Html);
        // PNG bytes sent as logo.txt with text/plain are refused as well.
        b.Get(change).Click("LinkButtonLoadAvatar", ("FileUploadNewLogo", new Upload("logo.txt", Browser.Png(), "text/plain")));
        Assert.Contains("images/default_logo.png", b.Get("ClubTeam/Profile.aspx?CTProfile=" + club).Html);

        var other = Browser.Registered(Browser.NewName("other")).Get(change);
        // A user who is not the club's admin is sent to Default.aspx.
        Assert.EndsWith("/Default.aspx", other.Url.AbsolutePath);
    }
}
