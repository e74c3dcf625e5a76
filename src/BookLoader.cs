using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows the loading panel until both the cross-promo data and the book have arrived. It lists
/// character rows read from the sheet named by bookId.
/// </summary>
public class BookLoader : MonoBehaviour
{
	[SerializeField] private GameObject	loadingPanel;
	[SerializeField] private Text		charText;
	[SerializeField] private string		bookId;

	private bool adsLoaded = false, balanceLoaded = false;

	// Test our ability to parse sheets into own classes.
	[System.Serializable]
	public class CharInfo {
		public string	name;
		public int		age;
		public float	health;
	}

	private void Start()
	{
		charText.text = "Загрузка данных..\n";
		SheetReader.Load(bookId);
	}

	private void OnEnable()
	{
		loadingPanel.SetActive(true);
		// Subscribed on enable and removed on disable, so a disabled loader gets no callbacks.
		AdsLoader.AddOnLoadListener(OnAdsLoad);
		SheetReader.AddOnLoadListener(OnLoad);
	}
	private void OnDisable()
	{
		AdsLoader.RemoveOnLoadListener(OnAdsLoad);
		SheetReader.RemoveOnLoadListener(OnLoad);
	}
	private void OnAdsLoad(bool ok)
	{
		charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
		adsLoaded = true;
		// The panel hides here only if the book has already arrived.
		if (balanceLoaded) loadingPanel.SetActive(false);
	}
	private void OnLoad(string id, bool succsess)
	{
		if (id == bookId)
		{
			// Null means no rows. The success flag only chooses cloud or file wording.
			CharInfo[] c = SheetReader.ReadSheet <CharInfo>(bookId, "characters");
			if (c != null) {
				charText.text += succsess ?
									"Облако доступно\nЗагружены данные из <b>облака</b>\n" :
									"<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";
				for (int i = 0; i < c.Length; i++) {
					charText.text += i + " - " + c[i].name + " (" + c[i].age + ") <color=red>" + c[i].health + "</color>\n";
				}
			} else {
				charText.text += succsess ?
									"Облако доступно\nДанных нет\n" : 
									"<color=red>Облако недоступно</color>\nДанных в файле нет\n";
			}

			balanceLoaded = true;
			// The panel hides here only if ads data has already arrived.
			if (adsLoaded) loadingPanel.SetActive(false);
		}
	}

	public void Restart()
	{
		loadingPanel.SetActive(true);
		SceneManager.LoadScene(0);
	}
	public void Reward()
	{
		charText.text = "Reward\n";
	}
}
