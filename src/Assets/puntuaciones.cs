/*
 * Resets and displays five locally saved scores kept under Puntuacion1 to Puntuacion5.
 */
using UnityEngine;

public class puntuaciones : MonoBehaviour {

	private int contador;

	public UnityEngine.UI.Text P1;
	public UnityEngine.UI.Text P2;
	public UnityEngine.UI.Text P3;
	public UnityEngine.UI.Text P4;
	public UnityEngine.UI.Text P5;

	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// Zeroes all five keys and saves. The texts keep their old values until PuntuacionesLocales
	/// runs again.
	/// </summary>
	public void BorrarScores(){
		
		PlayerPrefs.SetInt ("Puntuacion1", 0);
		PlayerPrefs.SetInt ("Puntuacion2", 0);
		PlayerPrefs.SetInt ("Puntuacion3", 0);
		PlayerPrefs.SetInt ("Puntuacion4", 0);
		PlayerPrefs.SetInt ("Puntuacion5", 0);
		PlayerPrefs.Save ();
	}
	
	public void PuntuacionesLocales()
	{	
		// Missing keys read as 0, so an empty table shows five zeros.
		P1.text = PlayerPrefs.GetInt ("Puntuacion1") + "";
		P2.text = PlayerPrefs.GetInt ("Puntuacion2") + "";
		P3.text = PlayerPrefs.GetInt ("Puntuacion3") + "";
		P4.text = PlayerPrefs.GetInt ("Puntuacion4") + "";
		P5.text = PlayerPrefs.GetInt ("Puntuacion5") + "";
	}
}
