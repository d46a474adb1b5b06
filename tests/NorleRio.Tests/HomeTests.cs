namespace NorleRio.Tests;

public class HomeTests
{
    [Fact]
    public void Home_ShowsUsersWithAvatarsLastClubsLastUsersAndLastPhotos()
    {
        string name = Browser.NewName("home"), club = "Klub " + name, change = "User/UserProfileChange.aspx?User=" + name;
        var b = Browser.Registered(name);
        b.Get(change).Submit("ButtonSendPhoto", ("FileUploadNewAvatar", new Upload("a.png", Browser.Png(), "image/png")));
        b.Get(change).Click("LinkButtonPhotoGalleryAddPhoto").Submit("ButtonLoadNewFoto", ("FileUploadNewFoto", new Upload("f.png", Browser.Png(), "image/png")));
        b.Get("Registration/RegCT.aspx").Submit("btnReg", ("textBoxNameCTProfile", club));

        var home = new Browser().Get("Default.aspx");
        Assert.Contains("images/avatars/" + name + "/" + name + ".png", home.Html);
        Assert.Contains("ClubTeam/Profile.aspx?CTProfile=" + club, home.Html);
        Assert.Matches("ControlLastRegUsers1[^>]*>.*?UserProfile.aspx\\?User=" + name, home.Html.Replace("\n", " "));
        Assert.Matches("images/photos/" + name + "/[0-9a-f-]{36}\\.png", home.Html);
        Assert.Contains("href=\"/Catalog.aspx\"", home.Html);
    }
}
