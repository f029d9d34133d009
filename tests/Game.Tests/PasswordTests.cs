/*
 * Checks the change-password panel. Each check button validates one field and reveals the next
 * field, and the final change applies its rules in a fixed order. A successful change is confirmed
 * by restarting, where only the new password logs in.
 */
namespace Game.Tests;

public class PasswordTests
{
    [Fact]
    public void EachFieldCheckRevealsTheNextAndTheChangeTakesOnlyTheNewPasswordAfter()
    {
        using var game = new Game();
        game.Enter("andi");
        game.Run("show GantiPasswordScript", "type GantiPasswordScript.PasswordLama rahasia");

        // A correct old password makes CekGantiPasswordLama reveal the new-password field.
        Assert.Contains("GantiPasswordScript.PasswordBaru on", game.Run("click GantiPasswordScript.CekGantiPasswordLama"));
        game.Run("type GantiPasswordScript.PasswordBaru baru123");
        Assert.Contains("GantiPasswordScript.PasswordBaruUlangi on", game.Run("click GantiPasswordScript.CekGantiPasswordBaru"));
        game.Run("type GantiPasswordScript.PasswordBaruUlangi baru123");
        Assert.Contains("GantiPasswordScript.peringatan = \"Ganti password sukses\"", game.Run("click GantiPasswordScript.GantiPassword"));

        game.Restart();
        // After the restart the old password is refused; no username is typed, because start-up
        // puts the saved one back.
        Assert.Contains("LoginScript.PesanPeringatanLogin = \"Password salah\"", game.Run("type LoginScript.password rahasia", "click LoginScript.Login"));
        Assert.Contains("scene GameplayScreen", game.Login("andi", "baru123"));
    }

    /// <summary>
    /// Rows follow the order in which the rules apply: empty old password, empty new password, new
    /// shorter than 6 (abcde has 5), new longer than 8 (9 letters), empty or mismatched
    /// verification, and a wrong old password last, with everything else valid.
    /// </summary>
    [Theory]
    [InlineData("", "", "", "Password lama tidak boleh kosong")]
    [InlineData("rahasia", "", "", "Password baru tidak boleh kosong")]
    [InlineData("rahasia", "abcde", "", "Password baru kurang dari 6 karakter")]
    [InlineData("rahasia", "abcdefghi", "", "Password baru lebih dari 8 karakter")]
    [InlineData("rahasia", "abcdef", "", "Password verifikasi tidak boleh kosong")]
    [InlineData("rahasia", "abcdef", "abcdeg", "Password verifikasi salah")]
    [InlineData("salah1", "abcdef", "abcdef", "Password lama salah")]
    public void TheChangeSaysWhatIsWrong(string lama, string baru, string ulangi, string message)
    {
        using var game = new Game();
        game.Enter("andi");
        // Both hidden fields are shown up front, so every field can be typed without going through
        // the check buttons.
        game.Run("show GantiPasswordScript", "show GantiPasswordScript.PasswordBaru", "show GantiPasswordScript.PasswordBaruUlangi",
            "type GantiPasswordScript.PasswordLama " + lama, "type GantiPasswordScript.PasswordBaru " + baru, "type GantiPasswordScript.PasswordBaruUlangi " + ulangi);

        Assert.Contains("GantiPasswordScript.peringatan = \"" + message + "\"", game.Run("click GantiPasswordScript.GantiPassword"));
    }

    [Theory]
    [InlineData("CekGantiPasswordLama", "salah1", "Password lama salah")]
    [InlineData("CekGantiPasswordBaru", "abc", "Password baru minimal 6 karakter")]
    [InlineData("CekGantiPasswordBaru", "abcdefghi", "Password baru maksimal 8 karakter")]
    [InlineData("CekGantiPasswordBaruUlangi", "abcdeg", "Password verifikasi salah")]
    public void EachFieldCheckSaysWhatIsWrong(string check, string typed, string message)
    {
        using var game = new Game();
        game.Enter("andi");
        // Maps each check button to the field it validates.
        string field = check == "CekGantiPasswordLama" ? "PasswordLama" : check == "CekGantiPasswordBaru" ? "PasswordBaru" : "PasswordBaruUlangi";
        game.Run("show GantiPasswordScript", "show GantiPasswordScript.PasswordBaru", "show GantiPasswordScript.PasswordBaruUlangi",
            "type GantiPasswordScript.PasswordBaru abcdef", "type GantiPasswordScript." + field + " " + typed);

        Assert.Contains("GantiPasswordScript.peringatan = \"" + message + "\"", game.Run("click GantiPasswordScript." + check));
    }

    [Fact]
    public void ThePasswordPanelShowsHidesAndTakesTheSquareMask()
    {
        using var game = new Game();
        game.Enter("andi");
        game.Run("show GantiPasswordScript", "type GantiPasswordScript.PasswordLama abc", "click GantiPasswordScript.GantiCharPasswordLama");

        Assert.Contains("GantiPasswordScript.PasswordLama = \"■■■\"", game.Shown);
        // ShowHint reveals the old password and swaps the button's sprite to index 1.
        Assert.Contains("GantiPasswordScript.tombolPasswordLama sprite GantiPasswordScript.gambarTombolShowHintPassword[1]", game.Run("click GantiPasswordScript.ShowHintPassword"));
        Assert.Contains("GantiPasswordScript.PasswordLama = \"abc\"", game.Shown);
    }
}
