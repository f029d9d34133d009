/*
 * Exercises the registration form: the username filter as it is typed, the order in which
 * CekRegistrasi reports problems, each bank's account-number length, the free-text bank option,
 * and the server's three answers to Game.Register. Every check reads the single warning line, so
 * each test reaches one rule by filling in everything that comes before it.
 */
namespace Game.Tests;

public class RegistrationTests
{
    [Fact]
    public void UsernameIsFilteredAsTypedAndTheFormIsCheckedInOrder()
    {
        using var game = new Game();
        game.Run("click LoginScript.ScreenRegistrasiPortrait", "type RegistrasiLoginScript.username -ab.c-d!");
        // Typing -ab.c-d! leaves AB.CD: letters are upper-cased, the dot is kept, and the hyphens
        // and the exclamation mark are dropped.
        Assert.Contains("RegistrasiLoginScript.username = \"AB.CD\"", game.Shown);

        // Expected warnings in the order CekRegistrasi reports them; each entry in fills repairs
        // the problem named by the same index, so the next click must name the next rule.
        string[] messages =
        {
            "Password kosong", "Password 6 sampai 8 huruf atau angka", "Nama rekening belum diisi",
            "Nomer rekeningening belum diisi", "Nomer rekening BCA hanya 10 digit", "Nomer handphone belum diisi"
        };
        // Five digits fail the 6 to 8 length rule and six pass; eleven digits break the default
        // bank's 10-digit limit and ten pass; null stops after the phone check.
        string[] fills =
        {
            "type RegistrasiLoginScript.password 12345", "type RegistrasiLoginScript.password 123456",
            "type RegistrasiLoginScript.namarekening ab", "type RegistrasiLoginScript.nomerrekening 12345678901",
            "type RegistrasiLoginScript.nomerrekening 1234567890", null
        };
        for (int i = 0; i < messages.Length; i++)
        {
            Assert.Contains("RegistrasiLoginScript.PesanPeringatanRegistrasi = \"" + messages[i] + "\"", game.Run("click RegistrasiLoginScript.CekRegistrasi"));
            if (fills[i] != null) game.Run(fills[i]);
        }
    }

    [Theory]
    [InlineData("ab", "Username minimal 3 sampai 12 character")]
    [InlineData("abcdefghijklm", "Username minimal 3 sampai 12 character")]
    [InlineData("a.b-c", "Password kosong")]
    public void UsernameLengthAndSeparatorRules(string typed, string message)
    {
        using var game = new Game();
        game.Run("click LoginScript.ScreenRegistrasiPortrait", "type RegistrasiLoginScript.username " + typed);

        Assert.Contains("RegistrasiLoginScript.PesanPeringatanRegistrasi = \"" + message + "\"", game.Run("click RegistrasiLoginScript.CekRegistrasi"));
    }

    [Theory]
    [InlineData("MANDIRI", "12345678901234", "Nomer rekening MANDIRI hanya 13 digit")]
    [InlineData("BRI", "1234567890123456", "Nomer rekening BRI hanya 15 digit")]
    [InlineData("DANAMON", "12345678901", "Nomer rekening DANAMON hanya 10 digit")]
    [InlineData("LAINNYA", "1234567890123456789012", "Nomer rekening maximal 21 digit")]
    [InlineData("LAINNYA", "123456789012345678901", "Nomer handphone belum diisi")]
    public void EachBankLimitsTheAccountNumber(string bank, string number, string message)
    {
        using var game = new Game();
        game.Run("click LoginScript.ScreenRegistrasiPortrait", "type RegistrasiLoginScript.username abc",
            "type RegistrasiLoginScript.password 123456", "type RegistrasiLoginScript.namarekening abc",
            "type RegistrasiLoginScript.nomerrekening " + number, "choose RegistrasiLoginScript.bank " + bank);

        Assert.Contains("RegistrasiLoginScript.PesanPeringatanRegistrasi = \"" + message + "\"", game.Run("click RegistrasiLoginScript.CekRegistrasi"));
    }

    [Fact]
    public void LainnyaSwapsTheListForAFreeTextBankNameThatMustBeFilled()
    {
        using var game = new Game();
        game.Run("click LoginScript.ScreenRegistrasiPortrait", "choose RegistrasiLoginScript.bank LAINNYA");

        // Choosing LAINNYA hides the bank list and shows a free-text field in its place.
        Assert.Contains("RegistrasiLoginScript.bank off", game.Shown);
        Assert.Contains("RegistrasiLoginScript.namabank on", game.Shown);
        game.Run("type RegistrasiLoginScript.username abc", "type RegistrasiLoginScript.password 123456", "type RegistrasiLoginScript.namarekening abc",
            "type RegistrasiLoginScript.nomerrekening 123", "type RegistrasiLoginScript.nomerhandphone 0811");
        // With every other field valid, the empty bank name is the only complaint left.
        Assert.Contains("RegistrasiLoginScript.PesanPeringatanRegistrasi = \"Nama bank belum diisi\"", game.Run("click RegistrasiLoginScript.CekRegistrasi"));
        // The typed bank name is upper-cased like the username.
        Assert.Contains("RegistrasiLoginScript.namabank = \"BANK JAGO\"", game.Run("type RegistrasiLoginScript.namabank bank jago"));
        Assert.Contains("RegistrasiLoginScript.tombolGoToLogin on", game.Run("click RegistrasiLoginScript.CekRegistrasi"));
    }

    [Fact]
    public void TheServersThreeAnswers()
    {
        using var game = new Game();

        // The third argument is the account number: the first registration succeeds, the same
        // username with a new number is refused, and a new username with a used number is refused.
        Assert.Contains("RegistrasiLoginScript.tombolGoToLogin on", game.Register("andi", "rahasia", "111"));
        Assert.Contains("RegistrasiLoginScript.PesanPeringatanRegistrasi = \"Username sudah ada yang menggunakan\"", game.Register("andi", "rahasia", "222"));
        Assert.Contains("RegistrasiLoginScript.PesanPeringatanRegistrasi = \"Nomer rekening tidak bisa digunakan\"", game.Register("budi", "rahasia", "111"));
    }
}
