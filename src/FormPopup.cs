/// <summary>
/// The other store's rating popup; Send does what GoToRate does.
/// </summary>
public class FormPopup : ItunesRatePopup {

	public void Send() {
		GoToRate();
	}
}
