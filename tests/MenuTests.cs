/*
 * Runs the menu scene's tests through the same Scene object and typed commands that the console
 * program uses, with Console output captured so that each test can check what the scripts printed.
 * Engine, store and saved-data state are static, so each test starts by resetting them through
 * Open before building a fresh scene.
 */
using System;
using System.IO;
using System.Linq;
using Prime31.WinPhoneStore;
using UnityEngine;
using Xunit;

// The jobs of the menu scene, run through the program's start as a user runs them.
public class MenuTests : IDisposable {

	Scene scene;
	/// <summary>
	/// Kept so that Dispose can restore the real console after this test's output went to log.
	/// </summary>
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter ();

	public MenuTests () {
		// Set before any scene exists, so every line the scripts or stubs print lands in log for
		// later Contains and count checks.
		Console.SetOut (log);
	}

	public void Dispose () {
		Console.SetOut (console);
	}

	/// <summary>
	/// Each argument is a key=value pair that is set in memory only, not written to the file,
	/// before the scene's Start calls read it; deleting the file and clearing the in-memory values
	/// keeps one test's saved data out of the next.
	/// </summary>
	void Open (params string[] saved) {
		File.Delete ("PlayerPrefs.txt");
		PlayerPrefs.DeleteAll ();
		foreach (var pair in saved) {
			PlayerPrefs.SetString (pair.Split ('=')[0], pair.Split ('=')[1]);
		}
		// These statics outlive a scene, so a paid flag, fulfilled ids or a quit left by an
		// earlier test would change this one's results.
		Store.paid = false;
		Store.fulfilledProductIds.Clear ();
		Application.quitRequested = false;
		scene = new Scene ();
		// One frame runs Update once, as the running program does before its first command.
		scene.Frame ();
	}

	string Tap (string command) {
		scene.Command (command);
		// Frame sends Update and then clears Input.buttonDown, so a Cancel command is seen by
		// exactly one Update.
		return scene.Frame ();
	}

	bool On (string name) {
		return scene.objects[name].enabled;
	}

	string Text (string name) {
		// Reads the public text field by reflection, which both Text and InputField have.
		return (string) scene.objects[name].GetType ().GetField ("text").GetValue (scene.objects[name]);
	}

	static bool Saved (string pair) {
		// Reads the file, so it passes only once a script has called PlayerPrefs.Save, and it
		// matches a whole line exactly.
		return File.ReadAllLines ("PlayerPrefs.txt").Contains (pair);
	}

	[Fact]
	public void MenuOpensAsSaved () {
		Open ("Musica=0", "NombreOsito=Pepe");
		Assert.All (new[] { "IceStack", "bau", "bhistoria", "btienda", "bconfiguracion", "bpuntajes", "nomusica" }, n => Assert.True (On (n), n));
		Assert.All (new[] { "musica", "FCompra", "Score", "FL", "FAU", "AU", "FV", "historia", "RATE", "SI" }, n => Assert.False (On (n), n));
		Assert.EndsWith ("music paused", scene.Frame ());
		Assert.Equal ("Pepe", Text ("Nickname"));

		Open ("Musica=1");
		Assert.True (On ("musica"));
		Assert.False (On ("nomusica"));
		Assert.EndsWith ("music playing", scene.Frame ());
	}

	[Fact]
	public void MusicFlipsFromTheFirstTap () {
		Open ();
		// With no saved Musica, GetInt gives 0 and the music starts paused, so the first tap turns
		// it on and saves 1.
		Assert.EndsWith ("music playing", Tap ("Opciones.Musica"));
		Assert.True (Saved ("Musica=1"));
		Assert.True (On ("musica"));
		Assert.EndsWith ("music paused", Tap ("Opciones.Musica"));
		Assert.True (Saved ("Musica=0"));
		Assert.True (On ("nomusica"));
	}

	[Fact]
	public void ConfigurationMenuOpensAndCloses () {
		Open ("NombreOsito=Pepe");
		Tap ("Opciones.OnClick");
		Assert.True (On ("FC") && On ("fondoBlur"));
		Assert.All (new[] { "fondo", "oso", "nube", "nube2", "iceberg", "config", "play", "Corchetes", "musica", "nomusica" }, n => Assert.False (On (n), n));
		Assert.Equal ("", Text ("Nickname"));

		Tap ("Opciones.OnClick");
		Assert.False (On ("FC") || On ("fondoBlur"));
		Assert.True (On ("fondo") && On ("play") && On ("nomusica"));
		Assert.Equal ("Pepe", Text ("Nickname"));
	}

	[Fact]
	public void EachPanelShowsItselfAndHidesTheOthers () {
		var panels = new[] {
			new[] { "Opciones.MenuTiendaSi", "FCompra", "iTrineo", "btrineo", "bcopos1", "copos", "TTrineo", "TLata", "TCepillo" },
			new[] { "Opciones.ScorePageSi", "Score", "ScoreLocal", "FL", "basurero", "P1", "P5" },
			new[] { "Opciones.AboutUs", "FAU", "AU" },
			new[] { "Opciones.MenuDonarSi", "FV", "historia", "donar" },
		};
		Open ();
		foreach (var panel in panels) {
			Tap (panel[0]);
			Assert.All (panel.Skip (1), n => Assert.True (On (n), n));
			// The first object after each command stands for its panel and must be off whenever
			// another panel is open.
			Assert.All (panels.Where (p => p != panel), p => Assert.False (On (p[1]), p[1]));
		}
		Tap ("Opciones.MenuDonarNo");
		Assert.False (On ("FV") || On ("historia"));

		Tap ("Opciones.ScorePageSi");
		Tap ("Opciones.MenuEraseSI");
		Assert.True (On ("SI") && On ("NO") && On ("erase"));
		Tap ("Opciones.MenuEraseNO");
		Assert.False (On ("SI") || On ("NO") || On ("erase"));
		Tap ("Opciones.MenuEraseSI");
		Tap ("Opciones.ScorePageNo");
		Assert.False (On ("Score") || On ("P1") || On ("erase"));

		// With no saved Musica the music is still paused here.
		Assert.Equal ("RATE FEEDBCK REMIND | music paused", Tap ("Opciones.RateApp"));
	}

	[Fact]
	public void NicknameIsSavedForTheNextStart () {
		Open ();
		Tap ("type Pepe");
		Tap ("Opciones.TypeNickName");
		Assert.True (Saved ("NombreOsito=Pepe"));
		// A new scene reruns every Start, which has to put the saved nickname back into the
		// Nickname field.
		scene = new Scene ();
		Assert.Contains ("Nickname=\"Pepe\"", scene.Frame ());
	}

	[Fact]
	public void PlayLoadsTheGameAndBackQuits () {
		Open ();
		Tap ("Opciones.PlayClick");
		Assert.Equal ("Juego", Application.loadedLevelName);
		Assert.False (Application.quitRequested);
		Tap ("Cancel");
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void ItemsAreBoughtWithCoposWhileThereAreEnough () {
		Open ("Copos=1650");
		Tap ("Opciones.MenuTiendaSi");
		Tap ("ComprasYCopos.Trineos");
		// 1650 less 1000 for a sled leaves 650; a can at 500 then leaves 150 and a brush at 100
		// leaves 50.
		Assert.True (Saved ("Copos=650") && Saved ("Trineos=1"));
		Assert.Equal ("650", Text ("copos"));
		Assert.Equal ("x1", Text ("TTrineo"));
		Tap ("ComprasYCopos.Latas");
		Assert.True (Saved ("Copos=150") && Saved ("Latas=1"));
		Assert.Equal ("x1", Text ("TLata"));
		Tap ("ComprasYCopos.Cepillos");
		Assert.True (Saved ("Copos=50") && Saved ("Cepillos=1"));
		Assert.Equal ("x1", Text ("TCepillo"));

		// 50 copos are fewer than a brush's 100, so nothing changes.
		Tap ("ComprasYCopos.Cepillos");
		Assert.True (Saved ("Copos=50") && Saved ("Cepillos=1"));
		Assert.Equal ("50", Text ("copos"));
	}

	[Fact]
	public void CoposAreAddedOnlyWhenPaid () {
		Open ("Copos=50");
		Tap ("ComprasYCopos.XML");
		Assert.Contains ("<ProductId>Copos1</ProductId>", Store.testingLicenseXml);
		foreach (var command in new[] { "Compra1", "Compra2", "Compra3", "Donar" }) {
			Tap ("ComprasYCopos." + command);
		}
		// Splitting on the message gives one more piece than its occurrences, so this checks that
		// each of the four unpaid purchases logged exactly one error.
		Assert.Equal (4, log.ToString ().Split ("error purchasing product").Length - 1);
		Assert.Equal ("50", Text ("copos"));
		Assert.Empty (Store.fulfilledProductIds);

		Store.paid = true;
		Tap ("ComprasYCopos.Compra1");
		// 50 plus 5000 makes 5050; the next two packs add 12000 and 50000, and the donation adds
		// no copos.
		Assert.True (Saved ("Copos=5050"));
		Tap ("ComprasYCopos.Compra2");
		Assert.True (Saved ("Copos=17050"));
		Tap ("ComprasYCopos.Compra3");
		Assert.True (Saved ("Copos=67050"));
		Tap ("ComprasYCopos.Donar");
		Assert.Equal ("67050", Text ("copos"));
		Assert.Equal (new[] { "Copos1", "Copos2", "Copos3", "Donate" }, Store.fulfilledProductIds);
	}

	[Fact]
	public void RatePromptAnswersAreSaved () {
		Open ();
		Tap ("Rateapp.Ranqueado");
		Assert.True (Saved ("RateApp=7"));
		Assert.Contains ("review page", log.ToString ());
		Tap ("Rateapp.Later");
		Assert.True (Saved ("RateApp=0"));
		Tap ("Rateapp.Ranqueado");
		Tap ("Rateapp.FeedBack");
		Assert.True (Saved ("RateApp=0"));
		Assert.Contains ("e-mail to feedback@studio.example, subject: IceStack Feedback", log.ToString ());
	}

	[Fact]
	public void LocalScoresAreShownAndErased () {
		Open ("Puntuacion1=900", "Puntuacion2=700", "Puntuacion3=300", "Puntuacion4=20", "Puntuacion5=5");
		Tap ("Opciones.ScorePageSi");
		Tap ("puntuaciones.PuntuacionesLocales");
		Assert.Equal (new[] { "900", "700", "300", "20", "5" }, new[] { "P1", "P2", "P3", "P4", "P5" }.Select (Text));
		Tap ("puntuaciones.BorrarScores");
		Assert.All (new[] { 1, 2, 3, 4, 5 }, i => Assert.True (Saved ("Puntuacion" + i + "=0")));
	}
}
