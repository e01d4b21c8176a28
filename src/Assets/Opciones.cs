/*
 * Drives the main menu by switching UI images and texts on and off, with panels for the shop,
 * scores, about, donation and a rating prompt. Start runs Inicio, which restores the music setting
 * and nickname from PlayerPrefs and hides all panels. Each panel's "Si" method hides the other
 * panels before showing its own items, while its "No" method hides only its own. Update syncs the
 * menu background with menuActivo every frame and refreshes item counts, unless the rating prompt
 * is up. OnClick flips between the menu and the blurred panel view.
 */
using UnityEngine;

public class Opciones : MonoBehaviour {
	
	/// <summary>
	/// Set by RateApp. While true, Update stops re-enabling the menu pieces, so the hidden screen
	/// stays hidden.
	/// </summary>
	private bool rateon;

	public UnityEngine.UI.Image fondoBlur;
	public UnityEngine.UI.Image fondo;
	public UnityEngine.UI.Image oso;
	public UnityEngine.UI.Image nube;
	public UnityEngine.UI.Image nube2;
	public UnityEngine.UI.Image iceberg;
	public UnityEngine.UI.Image config;
	public UnityEngine.UI.Image play;
	public UnityEngine.UI.Image musica;
	public UnityEngine.UI.Image nomusica;
	public UnityEngine.UI.Image iLata;
	public UnityEngine.UI.Image iTrineo;
	public UnityEngine.UI.Image iCepillo;
	public UnityEngine.UI.Image basurero;
	public UnityEngine.UI.Image SI;
	public UnityEngine.UI.Image NO;
	public UnityEngine.UI.Image erase;
	public UnityEngine.UI.Image historia;
	public UnityEngine.UI.Image donar;
	public UnityEngine.UI.Image bhielo;
	public UnityEngine.UI.Image blata;
	public UnityEngine.UI.Image bcepillo;
	public UnityEngine.UI.Image botro;
	public UnityEngine.UI.Image btrineo;
	public UnityEngine.UI.Image bvida;
	public UnityEngine.UI.Image bcopos1;
	public UnityEngine.UI.Image bcopos2;
	public UnityEngine.UI.Image bcopos3;

	public UnityEngine.UI.Image RATE;
	public UnityEngine.UI.Image FEEDBCK;
	public UnityEngine.UI.Image REMIND;

	public UnityEngine.UI.Image FC;
	public UnityEngine.UI.Image FL;
	public UnityEngine.UI.Image FAU;
	public UnityEngine.UI.Image FV;
	public UnityEngine.UI.Image FCompra;

	public UnityEngine.UI.Image ScoreLocal;
	public UnityEngine.UI.Image AU;
	public UnityEngine.UI.Image Score;
	public UnityEngine.UI.Image IceStack;
	public UnityEngine.UI.Image Corchetes;

	public UnityEngine.UI.Image btienda;
	public UnityEngine.UI.Image bhistoria;
	public UnityEngine.UI.Image bpuntajes;
	public UnityEngine.UI.Image bconfiguracion;
	public UnityEngine.UI.Image bau;

	public UnityEngine.UI.Text copos;
	public UnityEngine.UI.Text TTrineo;
	public UnityEngine.UI.Text TCepillo;
	public UnityEngine.UI.Text TLata;
	public UnityEngine.UI.Text P1;
	public UnityEngine.UI.Text P2;
	public UnityEngine.UI.Text P3;
	public UnityEngine.UI.Text P4;
	public UnityEngine.UI.Text P5;

	public UnityEngine.AudioSource ASmusica;

	public UnityEngine.UI.InputField Nickname;

	/// <summary>
	/// Last value read from the "Musica" key: 0 means muted, anything else means playing.
	/// </summary>
	private int musicafondo;
	
	/// <summary>
	/// True while the plain menu is shown. Update uses it each frame to choose between fondo and
	/// fondoBlur.
	/// </summary>
	private bool menuActivo = true;
	/// <summary>
	/// Current music state, flipped by Musica. Inicio seeds it from the saved setting so the first
	/// toggle goes the right way.
	/// </summary>
	private bool audioMenu = true;

	private string nombreOsito = string.Empty;

	void Start () {
		Inicio ();
	}

	private void Inicio(){

		// A missing key reads as 0, so on a first run the music is paused and the muted icon
		// shows.
		musicafondo = PlayerPrefs.GetInt ("Musica");
		audioMenu = musicafondo != 0;
		if (musicafondo == 0) {
			ASmusica.Pause ();
			nomusica.enabled = true;
			musica.enabled = false;
		} else {
			musica.enabled = true;
			nomusica.enabled = false;
		}

		bau.enabled = true;
		bhistoria.enabled = true;
		btienda.enabled = true;
		bconfiguracion.enabled = true;
		bpuntajes.enabled = true;
		Nickname.enabled = true;
		

		rateon = false;
		RATE.enabled = false;
		FEEDBCK.enabled = false;
		REMIND.enabled = false;
		// Closes every panel so the menu starts with only its buttons, IceStack and the nickname
		// field.
		ScorePageNo ();
		MenuDonarNo ();

		FAU.enabled = false;
		FC.enabled = false;
		FCompra.enabled = false;
		FL.enabled = false;
		FV.enabled = false;

		AU.enabled = false;
		Score.enabled = false;
		IceStack.enabled = true;
		copos.enabled = false;

		MenuTiendaNo ();

		nombreOsito = PlayerPrefs.GetString ("NombreOsito");
		// An empty saved name leaves the input field's existing text unchanged.
		if (!nombreOsito.Equals (string.Empty)) {
			Nickname.text = nombreOsito;
		}
	}

	/// <summary>
	/// Hides every listed element and clears the nickname text without touching nombreOsito, so the
	/// stored name survives. fondoBlur and the three rating images are not in this list.
	/// </summary>
	private void todooculto(){
		bau.enabled = false;
		bhistoria.enabled = false;
		btienda.enabled = false;
		bconfiguracion.enabled = false;
		bpuntajes.enabled = false;
		Nickname.text = string.Empty;
		Nickname.enabled = false;
		copos.enabled = false;
		TTrineo.enabled = false;
		TCepillo.enabled = false;
		TLata.enabled = false;
		P1.enabled = false;
		P2.enabled = false;
		P3.enabled = false;
		P4.enabled = false;
		P5.enabled = false;
		AU.enabled = false;
		Score.enabled = false;
		IceStack.enabled = false;
		Corchetes.enabled = false;
		FC.enabled = false;
		FL.enabled = false;
		FAU.enabled = false;
		FV.enabled = false;
		FCompra.enabled = false;
		ScoreLocal.enabled = false;
		fondo.enabled = false;
		oso.enabled = false;
		nube.enabled = false;
		nube2.enabled = false;
		iceberg.enabled = false;
		config.enabled = false;
		play.enabled = false;
		musica.enabled = false;
		nomusica.enabled = false;
		iLata.enabled = false;
		iTrineo.enabled = false;
		iCepillo.enabled = false;
		basurero.enabled = false;
		SI.enabled = false;
		NO.enabled = false;
		erase.enabled = false;
		historia.enabled = false;
		donar.enabled = false;
		bhielo.enabled = false;
		blata.enabled = false;
		bcepillo.enabled = false;
		botro.enabled = false;
		btrineo.enabled = false;
		bvida.enabled = false;
		bcopos1.enabled = false;
		bcopos2.enabled = false;
		bcopos3.enabled = false;
	}

	public void RateApp(){
		todooculto ();
		rateon = true;
		RATE.enabled = true;
		FEEDBCK.enabled = true;
		REMIND.enabled = true;
	}

	/// <summary>
	/// Shows the donation panel after closing the score and shop panels. FC, FL and FAU are turned
	/// off so FV is the only frame shown.
	/// </summary>
	public void MenuDonarSi(){
		FC.enabled = false;
		FL.enabled = false;
		FAU.enabled = false;
		IceStack.enabled = false;
		AU.enabled = false;

		ScorePageNo ();

		FV.enabled = true;
		historia.enabled = true;
		donar.enabled = true;

		MenuTiendaNo ();
	}
	public void MenuDonarNo(){
		FV.enabled = false;
		historia.enabled = false;
		donar.enabled = false;
	}
	public void MenuEraseNO(){
		SI.enabled = false;
		NO.enabled = false;
		erase.enabled = false;
	}
	/// <summary>
	/// Erase confirmation for the score list. ScorePageNo closes it too, through MenuEraseNO.
	/// </summary>
	public void MenuEraseSI(){
		SI.enabled = true;
		NO.enabled = true;
		erase.enabled = true;
	}

	private void MenuTiendaNo(){
		FCompra.enabled = false;
		iLata.enabled = false;
		iTrineo.enabled = false;
		iCepillo.enabled = false;
		bhielo.enabled = false;
		blata.enabled = false;
		bcepillo.enabled = false;
		botro.enabled = false;
		btrineo.enabled = false;
		bvida.enabled = false;
		bcopos1.enabled = false;
		bcopos2.enabled = false;
		bcopos3.enabled = false;
		copos.enabled = false;
		TTrineo.enabled = false;
		TLata.enabled = false;
		TCepillo.enabled = false;
	}

	/// <summary>
	/// Opens the shop: closes the donation and score panels, then shows the item icons, buy
	/// buttons, balance text and item counts.
	/// </summary>
	private void MenuTiendaSi(){
		MenuDonarNo ();

		FAU.enabled = false;
		FC.enabled = false;
		FCompra.enabled = true;
		iLata.enabled = true;
		iTrineo.enabled = true;
		iCepillo.enabled = true;
		ScorePageNo ();

		copos.enabled = true;
		bhielo.enabled = true;
		blata.enabled = true;
		bcepillo.enabled = true;
		botro.enabled = true;
		btrineo.enabled = true;
		bvida.enabled = true;
		bcopos1.enabled = true;
		bcopos2.enabled = true;
		bcopos3.enabled = true;
		TTrineo.enabled = true;
		TLata.enabled = true;
		TCepillo.enabled = true;

		IceStack.enabled = false;
		AU.enabled = false;
		Score.enabled = false;
	}

	/// <summary>
	/// Flips audioMenu, plays or pauses the source and saves 1 or 0, so Inicio and OnClick restore
	/// the same state later. The two icons always end up showing opposite states.
	/// </summary>
	private void Musica(){
		audioMenu =! audioMenu;
		if (audioMenu) {
			ASmusica.Play();
			PlayerPrefs.SetInt ("Musica", 1);
			PlayerPrefs.Save ();
		} else {
			ASmusica.Pause ();
			PlayerPrefs.SetInt ("Musica", 0);
			PlayerPrefs.Save ();
		}
		musica.enabled = audioMenu;
		nomusica.enabled = !audioMenu;
	}

	void Update () {
		// The Cancel button quits from any state, including the rating prompt.
		if (Input.GetButtonDown("Cancel")){
			Application.Quit();
		}
		// Counts are read from PlayerPrefs each frame, so purchases saved by other scripts show up
		// without a direct reference.
		if(!rateon){
			fondo.enabled = menuActivo;
			fondoBlur.enabled = !menuActivo;
			oso.enabled = menuActivo;
			nube.enabled = menuActivo;
			nube2.enabled = menuActivo;
			iceberg.enabled = menuActivo;
			config.enabled = menuActivo;
			play.enabled = menuActivo;
			Corchetes.enabled = menuActivo;
			TTrineo.text = "x" + PlayerPrefs.GetInt ("Trineos");
			TLata.text = "x" + PlayerPrefs.GetInt ("Latas");
			TCepillo.text = "x" + PlayerPrefs.GetInt ("Cepillos");
		}
	}
	/// <summary>
	/// Shows the about panel and its frame after closing the score, shop and donation panels.
	/// </summary>
	private void AboutUs()
	{
		FC.enabled = false;
		FAU.enabled = true;

		ScorePageNo ();
		MenuTiendaNo ();
		MenuDonarNo ();
		
		IceStack.enabled = false;
		AU.enabled = true;
		Score.enabled = false;
	}
	/// <summary>
	/// Score panel: closes donation and shop, then shows the five score texts, the trash button and
	/// the local score header.
	/// </summary>
	private void ScorePageSi()
	{
		MenuDonarNo ();

		basurero.enabled = true;
		ScoreLocal.enabled = true;
		FC.enabled = false;
		FL.enabled = true;
		FAU.enabled = false;


		MenuTiendaNo ();

		P1.enabled = true;
		P2.enabled = true;
		P3.enabled = true;
		P4.enabled = true;
		P5.enabled = true;

		IceStack.enabled = false;
		AU.enabled = false;
		Score.enabled = true;

		MenuTiendaNo ();
	}
	private void ScorePageNo()
	{
		Score.enabled = false;

		MenuEraseNO ();
		basurero.enabled = false;
		ScoreLocal.enabled = false;
		FL.enabled = false;
		P1.enabled = false;
		P2.enabled = false;
		P3.enabled = false;
		P4.enabled = false;
		P5.enabled = false;
	}

	/// <summary>
	/// Closes any open panel and flips menuActivo. FC is enabled first but turned off again when
	/// the flip lands on the menu, so it stays visible only when leaving the menu.
	/// </summary>
	private void OnClick()
	{
		MenuDonarNo ();
		FC.enabled = true;
		MenuTiendaNo ();
		ScorePageNo ();

		AU.enabled = false;
		Score.enabled = false;
		menuActivo =! menuActivo;
		if (menuActivo) {
			// The music icons are rebuilt from the saved key rather than from audioMenu, because
			// both icons were hidden on the way out.
			musicafondo = PlayerPrefs.GetInt ("Musica");
			if (musicafondo == 0) {

				ASmusica.Pause ();
				nomusica.enabled = true;
				musica.enabled = false;

			} else {

				musica.enabled = true;
				nomusica.enabled = false;

			}
			FC.enabled = false;
			FV.enabled = false;
			FL.enabled = false;
			FAU.enabled = false;
			FCompra.enabled = false;
			IceStack.enabled = menuActivo;
			Nickname.enabled = menuActivo;
			Nickname.text = nombreOsito;
		}
		else{
			// Both music icons are hidden away from the menu. The field is blanked, but
			// nombreOsito keeps the name for the return.
			musica.enabled = menuActivo;
			nomusica.enabled = menuActivo;
			Nickname.text = string.Empty;
		}
	}

	private void TypeNickName()
	{
		// Saves the typed name to the field and to PlayerPrefs. Inicio and OnClick put it back
		// into the input later.
		nombreOsito = Nickname.text;

		PlayerPrefs.SetString ("NombreOsito", nombreOsito);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Leaves the menu by loading the scene named Juego.
	/// </summary>
	private void PlayClick(){		
		Application.LoadLevel ("Juego"); 
	}
}
