namespace Game.Tests;

public class RegistrationTests
{
    [Fact]
    public void UsernameIsFilteredAsTypedAndTheFormIsCheckedInOrder()
    {
        using var game = new Game();
        game.Run("click LoginScript.ScreenRegistrasiPortrait", "type RegistrasiLoginScript.username -ab.c-d!");

        Assert.Contains("RegistrasiLoginScript.username = \"AB.CD\"", game.Shown);
        Assert.Contains("RegistrasiLoginScript.PesanPeringatanRegistrasi = \"Password kosong\"", game.Run("click RegistrasiLoginScript.CekRegistrasi"));
    }
}
