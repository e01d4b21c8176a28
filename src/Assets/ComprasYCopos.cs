/*
 * Keeps a currency balance (copos) and three item counts in PlayerPrefs. It spends the balance on
 * items and adds to it through store purchases. Start loads all four values into fields, and each
 * spend or purchase method changes the fields, writes them back and saves. Update shows the saved
 * balance every frame. Purchases go through Store asynchronously, so the balance changes only when
 * a callback reports a receipt.
 */
using UnityEngine;
using Prime31.WinPhoneStore;
using Prime31;

public class ComprasYCopos : MonoBehaviour {

	/// <summary>
	/// Cached balance, loaded in Start and changed by the spend methods and the purchase callbacks,
	/// each of which writes it back to the "Copos" key.
	/// </summary>
	private int copos;
	private int trineos;
	private int latas;
	private int cepillos;

	public UnityEngine.UI.Text Tcopos;

	void Start(){
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with a zero
		// balance and zero items.
		copos = PlayerPrefs.GetInt ("Copos");
		trineos = PlayerPrefs.GetInt ("Trineos");
		latas = PlayerPrefs.GetInt ("Latas");
		cepillos = PlayerPrefs.GetInt ("Cepillos");
	}

	private void Trineos(){
		// The balance must stay above zero after the cost: 1001 buys one and leaves 1, while
		// exactly 1000 buys nothing. Both keys are written and saved either way.
		if (copos - 1000 > 0) {
			copos -= 1000;
			trineos++;
		}
		PlayerPrefs.SetInt ("Trineos", trineos);
		PlayerPrefs.SetInt ("Copos", copos);
		PlayerPrefs.Save ();
	}
	private void Latas(){
		// Same rule at a cost of 500: a balance of 501 or more is needed for one purchase.
		if (copos - 500 > 0) {
			copos -= 500;
			latas++;
		}
		PlayerPrefs.SetInt ("Latas", latas);
		PlayerPrefs.SetInt ("Copos", copos);
		PlayerPrefs.Save ();
	}
	private void Cepillos(){
		// Same rule at a cost of 100: 101 buys one and leaves 1.
		if (copos - 100 > 0) {
			copos -= 100;
			cepillos++;
		}
		PlayerPrefs.SetInt ("Cepillos", cepillos);
		PlayerPrefs.SetInt ("Copos", copos);
		PlayerPrefs.Save ();

	}


	/// <summary>
	/// Loads a fixed product listing as a testing license so the purchase calls below can run
	/// against it. Its ProductId values match the ids passed to requestProductPurchase.
	/// </summary>
	private void XML()
	{
		var xml = @"<?xml version=""1.0""?><ProductListings><ProductListing Key=""Donacion"" Purchased=""false"" Fulfilled=""false""><Name>Donate</Name><Description>Donate</Description><ProductId>Donate</ProductId><ProductType>Consumable</ProductType><FormattedPrice>$0.99</FormattedPrice><ImageUri></ImageUri><Keywords></Keywords><Tag></Tag></ProductListing><ProductListing Key=""Copos5000"" Purchased=""false"" Fulfilled=""false""><Name>5000 Copos</Name><Description>5000 Copos</Description><ProductId>Copos1</ProductId><ProductType>Consumable</ProductType><FormattedPrice>$0.99</FormattedPrice><ImageUri></ImageUri><Keywords></Keywords><Tag></Tag></ProductListing><ProductListing Key=""Copos12000"" Purchased=""false"" Fulfilled=""false""><Name>12000 Copos</Name><Description>12000 Copos</Description><ProductId>Copos2</ProductId><ProductType>Consumable</ProductType><FormattedPrice>$1.99</FormattedPrice><ImageUri></ImageUri><Keywords></Keywords><Tag></Tag></ProductListing><ProductListing Key=""Copos50000"" Purchased=""false"" Fulfilled=""false""><Name>50000 Copos</Name><Description>50000 Copos</Description><ProductId>Copos3</ProductId><ProductType>Consumable</ProductType><FormattedPrice>$2.99</FormattedPrice><ImageUri></ImageUri><Keywords></Keywords><Tag></Tag></ProductListing><ProductListing Key=""Vida"" Purchased=""false"" Fulfilled=""false""><Name>Diamante de Vida</Name><Description>Sigue jugando</Description><ProductId>Diamante</ProductId><ProductType>Consumable</ProductType><FormattedPrice>$0.99</FormattedPrice><ImageUri></ImageUri><Keywords></Keywords><Tag></Tag></ProductListing></ProductListings>";
		Store.loadTestingLicenseXml( xml );
	}
	private void Donar()
	{
		// The callback gets a receipt or an error. With a receipt the product is reported as
		// fulfilled; no balance or item count changes here.
		Store.requestProductPurchase ("Donate", ( receipt, error ) =>
			{
				if( receipt != null )
				{
					Debug.Log( "purchase completed with receipt: " + receipt );
					Store.reportProductFulfillment( "Donate" );
				}
				else if( error != null )
				{
					Debug.Log( "error purchasing product: " + error );
				}
			} );
	}
	private void Compra1()
	{
		Store.requestProductPurchase ("Copos1", ( receipt, error ) =>
			{
				if( receipt != null )
				{
					Debug.Log( "purchase completed with receipt: " + receipt );
					// Credits 5000 to the cached balance and the saved key, and reports the
					// consumable to the store as fulfilled.
					copos += 5000;
					PlayerPrefs.SetInt ("Copos", copos);
					Store.reportProductFulfillment( "Copos1" );
					PlayerPrefs.Save ();
				}
				else if( error != null )
				{
					Debug.Log( "error purchasing product: " + error );
				}
			} );
	}
	private void Compra2()
	{
		Store.requestProductPurchase ("Copos2", ( receipt, error ) =>
			{
				if( receipt != null )
				{
					Debug.Log( "purchase completed with receipt: " + receipt );
					// Same flow with 12000 for Copos2. If neither receipt nor error is set,
					// nothing happens.
					copos += 12000;
					PlayerPrefs.SetInt ("Copos", copos);
					PlayerPrefs.Save ();
					Store.reportProductFulfillment( "Copos2" );
				}
				else if( error != null )
				{
					Debug.Log( "error purchasing product: " + error );
				}
			} );
	}
	private void Compra3()
	{
		Store.requestProductPurchase ("Copos3", ( receipt, error ) =>
			{
				if( receipt != null )
				{
					Debug.Log( "purchase completed with receipt: " + receipt );
					// Same flow with 50000 for Copos3.
					copos += 50000;
					PlayerPrefs.SetInt ("Copos", copos);
					PlayerPrefs.Save ();
					Store.reportProductFulfillment( "Copos3" );
				}
				else if( error != null )
				{
					Debug.Log( "error purchasing product: " + error );
				}
			} );
	}
	
	void Update () {
		// Reads the saved key rather than the field, so the label shows the last value any code
		// saved under "Copos".
		Tcopos.text = PlayerPrefs.GetInt ("Copos") + "";
	}
}
