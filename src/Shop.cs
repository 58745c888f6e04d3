/*
 * Runs a picture shop screen that lists locked pictures in a slideshow and sells the current one
 * for coins, at a price that rises with the number of pictures already owned. Update rebuilds the
 * screen every frame from the active tab (0 for single images, 1 for the pack) and the current
 * slide. TutoState is a step machine from 0 to 4, advanced by AnimSlideshow, the buy handler and
 * the Wait coroutine; each step raises or lowers widget depths by 30 around a mask, and a later
 * step undoes each shift. The static unlock and lock methods change Picture.available, then mark
 * both ShopList panels for rebuild. NowCost also stores its result in CloudManager.shopPrice,
 * which tutorial step 2 reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shop : MonoBehaviour
{
	[Header("TutoElems")]
	public GameObject mask;

	public GameObject btnNext;

	public GameObject btnPrev;

	public ButtonSprite btnBack;

	public ButtonSprite btnBuy;

	public GameObject btnBuyMoney;

	public GameObject btnPrivateZone;

	public GameObject btnPack;

	public GameObject btnImages;

	public GameObject btnBuyPackMoney;

	public UIWidget icnCoins;

	public PSD_Layer lblCoins;

	public GameObject[] fingers;

	public PSD_Layer lbl_plancheID;

	public UIWidget[] totalCoins;

	public TweenPosition coinsDecrement;

	[Header("Others")]
	public Slideshow slideshow;

	public Slideshow slideshowPack;

	public List<UIWidget> planches = new List<UIWidget>();

	public GameObject icn_newPicture;

	private Slideshow shop_list;

	private ShopList vip_list;

	private ButtonSprite shop_next;

	private ButtonSprite shop_prev;

	private ButtonSprite vip_next;

	private ButtonSprite vip_prev;

	private UILabel lbl_image_ident;

	private IEnumerator inAnimSlideshow;

	private int tab;

	private Slideshow xs1;

	private Slideshow xs2;

	private ButtonSprite buy_money;

	private ButtonSprite buy_pack;

	private PSD_Layer lbl_money;

	private PSD_Layer lbl_money_pack;

	public static bool newPictureAvailable
	{
		get
		{
			// True while the stored last-seen maximum is below the current maximum; NewPlancheAnim
			// stores the current maximum, which makes this false again.
			return Pref.I.pref_lastMaxPicturesToBuy.val < Pictures.maxNbPicturesCanBuy;
		}
	}

	/// <summary>
	/// Returns true as soon as no picture is locked, including when Pictures.Items is empty.
	/// </summary>
	public bool OwnAllImages()
	{
		foreach (Picture item in Pictures.Items)
		{
			if (!item.available.Value)
			{
				return false;
			}
		}
		return true;
	}

	public string ImagesNotOwned()
	{
		string text = string.Empty;
		foreach (Picture item in Pictures.Items)
		{
			if (!item.available.Value)
			{
				// Each locked picture's atlas name is preceded by two spaces; the result is empty
				// when every picture is owned.
				text = text + "  " + item.atlas;
			}
		}
		return text;
	}

	/// <summary>
	/// Polls every 0.1 s forever and lights the shop hint icons when money reaches the current
	/// price.
	/// </summary>
	private IEnumerator ShowIndices()
	{
		PSD_Layer private_btn_shop_indice = GameObject.Find("private_btn_shop_indice").Get<PSD_Layer>();
		PSD_Layer goodjob_icn_alert = GameObject.Find("goodjob_icn_alert").Get<PSD_Layer>();
		PSD_Layer goodjob2p_icn_alert = GameObject.Find("goodjob2p_icn_alert").Get<PSD_Layer>();
		do
		{
			int money = Pref.I.Money.Value;
			// NowCost also rewrites CloudManager.shopPrice on every poll.
			bool affordable = money >= NowCost();
			private_btn_shop_indice.is_visible = affordable;
			goodjob_icn_alert.is_visible = affordable;
			goodjob2p_icn_alert.is_visible = affordable;
			yield return new WaitForSeconds(0.1f);
		}
		while (true);
	}

	/// <summary>
	/// Steps must run in order: a depth raised by 30 in one step is lowered by 30 in the next step
	/// that handles the same widgets, so skipping a step leaves widgets drawn above or below the
	/// mask.
	/// </summary>
	public void TutoState(int state)
	{
		switch (state)
		{
		case 0:
			mask.SetActive(true);
			btnNext.SetActive(false);
			btnPrev.SetActive(false);
			btnBack.gameObject.SetActive(false);
			btnBuy.gameObject.SetActive(false);
			if (btnBuyMoney != null)
			{
				btnBuyMoney.SetActive(false);
			}
			btnPrivateZone.SetActive(false);
			if (btnPack != null)
			{
				btnPack.SetActive(false);
			}
			if (btnImages != null)
			{
				btnImages.SetActive(false);
			}
			if (btnBuyPackMoney != null)
			{
				btnBuyPackMoney.SetActive(false);
			}
			foreach (UIWidget planch in planches)
			{
				planch.depth += 30;
			}
			foreach (Transform child in slideshow.children)
			{
				child.GetComponent<UIWidget>().depth += 30;
			}
			// Forces the images tab so that VisualTabRender highlights the Images button and
			// VisualTabUnRender clears the Pack button.
			tab = 0;
			VisualTabRender();
			VisualTabUnRender();
			slideshow.InstantRefresh();
			// Starts near the end so that AnimSlideshow, in tutorial mode, scrolls back to slide 0
			// before moving to step 1.
			slideshow.SetCurrent(Pictures.Count - 2);
			StartCoroutine(AnimSlideshow());
			break;
		case 1:
		{
			mask.SetActive(true);
			fingers[0].SetActive(true);
			TweenPosition tween = fingers[0].GetComponent<TweenPosition>();
			// Places the finger near the right edge of the buy button's first widget, for example
			// 70 units right of its centre when the width is 200, then tweens it 20 units up and
			// right.
			tween.from = btnBuy.ws[0].transform.localPosition + new Vector3(btnBuy.ws[0].width / 2f - 30f, 0f, 0f);
			tween.to = tween.from + new Vector3(20f, 20f, 0f);
			tween.PlayForward();
			btnBuy.gameObject.SetActive(true);
			foreach (UIWidget planch in planches)
			{
				planch.depth -= 30;
			}
			foreach (Transform child in slideshow.children)
			{
				child.GetComponent<UIWidget>().depth -= 30;
			}
			foreach (UIWidget widget in btnBuy.ws)
			{
				widget.GetComponent<AnimLive>().enabled = true;
				widget.depth += 30;
			}
			icnCoins.depth += 30;
			lblCoins.depth += 30;
			break;
		}
		case 2:
		{
			mask.SetActive(true);
			fingers[0].SetActive(false);
			btnBuy.gameObject.SetActive(false);
			foreach (UIWidget widget in btnBuy.ws)
			{
				widget.GetComponent<AnimLive>().enabled = false;
				widget.depth -= 30;
				widget.transform.localScale = Vector3.one;
			}
			icnCoins.depth -= 30;
			lblCoins.depth -= 30;
			foreach (UIWidget widget in totalCoins)
			{
				widget.depth += 30;
			}
			// Called from the buy handler in the same call, so shopPrice still holds the price
			// that was just charged.
			coinsDecrement.GetComponent<UILabel>().text = "-" + CloudManager.Instance.shopPrice.ToString();
			coinsDecrement.GetComponent<UIWidget>().depth = totalCoins[1].depth;
			coinsDecrement.from = totalCoins[1].transform.localPosition;
			coinsDecrement.to = coinsDecrement.from + new Vector3(10f, -50f, 0f);
			coinsDecrement.gameObject.SetActive(true);
			// Step 3 follows after one second through Wait.
			StartCoroutine(Wait(1f, 3));
			break;
		}
		case 3:
		{
			mask.SetActive(true);
			coinsDecrement.gameObject.SetActive(false);
			fingers[1].SetActive(true);
			TweenPosition tween = fingers[1].GetComponent<TweenPosition>();
			// The offset uses half the width of widget 0 minus 10, applied from widget 1's
			// position; the tween then moves 20 right and 20 down.
			tween.from = btnBack.ws[1].transform.localPosition + new Vector3(btnBack.ws[0].width / 2f - 10f, 0f, 0f);
			tween.to = tween.from + new Vector3(20f, -20f, 0f);
			tween.PlayForward();
			btnBack.gameObject.SetActive(true);
			foreach (UIWidget widget in totalCoins)
			{
				widget.depth -= 30;
			}
			foreach (UIWidget widget in btnBack.ws)
			{
				widget.GetComponent<AnimLive>().enabled = true;
				widget.depth += 30;
			}
			break;
		}
		case 4:
		{
			mask.SetActive(false);
			fingers[1].SetActive(false);
			btnNext.SetActive(true);
			btnPrev.SetActive(true);
			btnBack.gameObject.SetActive(true);
			foreach (UIWidget widget in btnBack.ws)
			{
				widget.GetComponent<AnimLive>().enabled = false;
				widget.depth -= 30;
				widget.transform.localScale = Vector3.one;
			}
			btnBuy.gameObject.SetActive(true);
			if (btnBuyMoney != null)
			{
				btnBuyMoney.SetActive(true);
			}
			btnPrivateZone.SetActive(true);
			if (btnPack != null)
			{
				btnPack.SetActive(true);
			}
			if (btnImages != null)
			{
				btnImages.SetActive(true);
			}
			if (btnBuyPackMoney != null)
			{
				btnBuyPackMoney.SetActive(true);
			}
			// Clearing the tutorial flag ends tutorial mode everywhere, and from then on
			// StopAnimSlideshow is able to stop the animation.
			Pref.I.TutoShop.Value = false;
			// The GameServicesState component is optional; the end-of-tutorial callback is made
			// only when it is present.
			if (Automata.I.GetComponent<GameServicesState>())
			{
				Automata.I.GetComponent<GameServicesState>().CallBackEndTuto();
			}
			Automata.I.GetComponent<DailyReward>().firstDaily = false;
			Automata.I.OnBack();
			break;
		}
		}
	}

	public void NewPlancheAnim()
	{
		// Keeps the coroutine handle so StopAnimSlideshow can stop this run when the shop is
		// disabled.
		StartCoroutine(inAnimSlideshow = AnimSlideshow());
		Pref.I.pref_lastMaxPicturesToBuy.val = Pictures.maxNbPicturesCanBuy;
	}

	private void OnDisable()
	{
		StopAnimSlideshow();
	}

	private void StopAnimSlideshow()
	{
		// While the tutorial runs, disabling the shop does not stop the animation. The Pref.I
		// check covers the case where the preferences object is already gone.
		if (Pref.I != null && !Pref.I.TutoShop.Value && inAnimSlideshow != null)
		{
			StopCoroutine(inAnimSlideshow);
			Automata.I.alert_newPlanche.SetActive(false);
			inAnimSlideshow = null;
		}
	}

	private IEnumerator AnimSlideshow()
	{
		float delay = 1f;
		if (Pref.I.TutoShop.Value)
		{
			// Steps back one slide per wait, and the wait shrinks by 1/(Count-2) each step. With
			// Count 12 the start is slide 10, the waits are 1, 0.9 … 0.1, and then step 1 follows.
			while (slideshow.current > 0)
			{
				yield return new WaitForSeconds(delay);
				slideshow.Prev();
				delay -= 1f / (Pictures.Count - 2);
			}
			StartCoroutine(Wait(1f, 1));
		}
		else if (slideshow.children.Count > 0 || (slideshow.children.Count == 0 && (float)CloudManager.Instance.purchaseCount.val < (float)Pictures.maxNbPicturesCanBuy))
		{
			// When purchases remain but the list has not been rebuilt yet, this waits frame by
			// frame until ShopList fills the slideshow.
			while (slideshow.children.Count == 0 && (float)CloudManager.Instance.purchaseCount.val < (float)Pictures.maxNbPicturesCanBuy)
			{
				yield return new WaitForEndOfFrame();
			}
			delay = 0.5f;
			// Scrolls forward to the last slide, starting at 0.5 s per slide and shrinking by
			// 0.5/(Count-2) each step, then updates the new-picture icon and hides the alert.
			while (slideshow.current < slideshow.children.Count - 1)
			{
				yield return new WaitForSeconds(delay);
				slideshow.Next();
				delay -= 0.5f / (Pictures.Count - 2);
			}
			CheckIfIsNewPicture();
			Automata.I.alert_newPlanche.SetActive(false);
		}
		else if (slideshow.children.Count == 0 && CloudManager.Instance.purchaseCount.val == Pictures.maxNbPicturesCanBuy)
		{
			// Nothing is left to buy and nothing to show, so only the alert is hidden.
			Automata.I.alert_newPlanche.SetActive(false);
		}
	}

	/// <summary>
	/// Chains tutorial steps: waits for the delay, then runs the given step.
	/// </summary>
	private IEnumerator Wait(float delay, int nextStep)
	{
		yield return new WaitForSeconds(delay);
		TutoState(nextStep);
	}

	private void CheckIfIsNewPicture()
	{
		// Example: with lastNbPicturesCanBuy 5 and maxNbPicturesCanBuy 7, a slide whose HasIndex
		// is 6 shows the icon, unless the tutorial is running.
		if (slideshow.current >= 0 && slideshow.children.Count > 0 && slideshow.children[slideshow.current].GetComponent<HasIndex>().index > Pictures.lastNbPicturesCanBuy && Pictures.maxNbPicturesCanBuy - Pictures.lastNbPicturesCanBuy > 0 && !Pref.I.TutoShop.Value)
		{
			icn_newPicture.SetActive(true);
		}
		else
		{
			icn_newPicture.SetActive(false);
		}
	}

	private void Start()
	{
		lbl_image_ident = SuckLess.Find<UILabel>(base.gameObject, "lbl_image_ident");
		// This condition reduces to isIG || !isMenu. The poll runs on the CoroutineManager object,
		// so it continues while the shop object is inactive.
		if (Automata.I.isIG || (!Automata.I.isMenu && !Automata.I.isIG))
		{
			GameObject.Find("/CoroutineManager").Get<EmptyBehaviour>().StartCoroutine(ShowIndices());
		}
		SuckLess.Find(this, "BTN Shop Next").OnClick().NoSound()
			.Run += delegate
		{
			// On the images tab, moves the slideshow and re-evaluates the new-picture icon; on the
			// pack tab, advances the pack slideshow.
			if (tab == 0)
			{
				slideshow.Next();
				CheckIfIsNewPicture();
			}
			else if (tab == 1)
			{
				slideshowPack.Next();
			}
		};
		SuckLess.Find(this, "BTN Shop Prev").OnClick().NoSound()
			.Run += delegate
		{
			// On the images tab, steps back and re-evaluates the new-picture icon.
			if (tab == 0)
			{
				slideshow.Prev();
				CheckIfIsNewPicture();
			}
			else if (tab == 1)
			{
				slideshowPack.Next();
			}
		};
		SuckLess.Find(this, "BTN Buy With Coins").OnClick().NoSound()
			.Run += delegate
		{
			// The current slide's HasIndex.index selects the entry in Pictures.Items that is being
			// bought.
			HasIndex hasIndex = slideshow.children[slideshow.current].gameObject.Get<HasIndex>();
			int index = hasIndex.index;
			Picture picture = Pictures.Items[index];
			int value = Pref.I.Money.Value;
			// The price is fixed at click time from the current owned count and stored on the
			// picture before the affordability check.
			picture.cost = NowCost();
			if (value < picture.cost)
			{
				Extend_Sound.P(MakeSound.I.sfx_menu_popup);
				Automata.I.Alert(TextManager.translate["not_enough_coins"]);
			}
			else
			{
				// Coins are deducted and the purchase counter is incremented before unlock, and
				// the cloud save follows them.
				Pref.I.Money.Value -= picture.cost;
				CloudManager.Instance.purchaseCount.val++;
				Extend_Sound.P(MakeSound.I.sfx_menu_buy);
				// CoinLoop runs on the CoroutineManager object, so the sound sequence finishes
				// even if the shop is hidden.
				GameObject.Find("/CoroutineManager").Get<EmptyBehaviour>().StartCoroutine(CoinLoop());
				Extend_Sound.P(MakeSound.I.sfx_ingame_coins_loop);
				unlock(picture.inappID);
				CloudManager.Instance.saveData();
				// During the first-daily tutorial, a purchase moves the tutorial to step 2.
				if (Automata.I.GetComponent<DailyReward>().firstDaily)
				{
					TutoState(2);
				}
			}
		};
	}

	public void MoveImageToPrivateZone()
	{
		// Builds a new root object whose texture, world position and local scale are copied from
		// the current slide.
		UITexture source = slideshow.children[slideshow.current].gameObject.Get<UITexture>();
		UITexture copy = new GameObject("copy of " + source.name).Add<UITexture>();
		copy.mainTexture = source.mainTexture;
		copy.transform.position = source.transform.position;
		copy.transform.localScale = source.transform.localScale;
	}

	/// <summary>
	/// Uses the first picture whose inappID matches. Returns false when none matches, and returns
	/// true without changing counters when the picture is already owned.
	/// </summary>
	public static bool unlock(string inappID)
	{
		Picture picture = null;
		foreach (Picture item in Pictures.Items)
		{
			if (item.inappID == inappID)
			{
				picture = item;
				break;
			}
		}
		if (picture == null)
		{
			return false;
		}
		if (picture.available.Value)
		{
			return true;
		}
		picture.available.Value = true;
		// Refresh only marks each list for rebuild; the rebuild happens in that list's next
		// Update.
		SuckLess.Find<ShopList>(Main.private_zone, "Panel My Images").Refresh();
		SuckLess.Find<ShopList>(Main.shop, "Slideshow").Refresh();
		Achievements.I.nb_images_bought.Value++;
		return true;
	}

	/// <summary>
	/// Returns silently when no picture matches. Otherwise it marks the picture locked, refreshes
	/// both lists and decrements the bought-images counter.
	/// </summary>
	public static void doLock(string inappID)
	{
		Picture picture = null;
		foreach (Picture item in Pictures.Items)
		{
			if (item.inappID == inappID)
			{
				picture = item;
				break;
			}
		}
		if (picture == null)
		{
			return;
		}
		picture.available.Value = false;
		SuckLess.Find<ShopList>(Main.private_zone, "Panel My Images").Refresh();
		SuckLess.Find<ShopList>(Main.shop, "Slideshow").Refresh();
		Achievements.I.nb_images_bought.Value--;
	}

	public static void unlockAll()
	{
		for (int i = 0; i < Pictures.Count; i++)
		{
			Picture picture = Pictures.Items[i];
			if (!picture.available.Value)
			{
				// Only pictures that were locked add to the counter, so repeated calls do not
				// count twice.
				Achievements.I.nb_images_bought.Value++;
			}
			picture.available.Value = true;
		}
		SuckLess.Find<ShopList>(Main.private_zone, "Panel My Images").Refresh();
		SuckLess.Find<ShopList>(Main.shop, "Slideshow").Refresh();
	}

	public static void doLockAll()
	{
		// Starts at 2, so the first two entries of Pictures.Items keep their state.
		for (int i = 2; i < Pictures.Count; i++)
		{
			Picture picture = Pictures.Items[i];
			if (picture.available.Value)
			{
				Achievements.I.nb_images_bought.Value--;
			}
			picture.available.Value = false;
		}
		SuckLess.Find<ShopList>(Main.private_zone, "Panel My Images").Refresh();
		SuckLess.Find<ShopList>(Main.shop, "Slideshow").Refresh();
	}

	private void VisualTabRender()
	{
		// Tab 0 highlights the Images button and tab 1 highlights the Pack button;
		// VisualTabUnRender clears the other one. A button that is not found is skipped.
		ButtonSprite buttonSprite = (tab != 0) ? SuckLess.Find<ButtonSprite>(this, "BTN Shop Pack") : SuckLess.Find<ButtonSprite>(this, "BTN Shop Images");
		if (buttonSprite)
		{
			buttonSprite.state = 1;
		}
	}

	private void VisualTabUnRender()
	{
		ButtonSprite buttonSprite = (tab == 0) ? SuckLess.Find<ButtonSprite>(this, "BTN Shop Pack") : SuckLess.Find<ButtonSprite>(this, "BTN Shop Images");
		if (buttonSprite)
		{
			buttonSprite.state = 0;
		}
	}

	private void Update()
	{
		// Re-highlights the active tab every frame, which lets goPromo switch tabs with a single
		// assignment.
		VisualTabRender();
		if (xs1 == null)
		{
			xs1 = SuckLess.Find<Slideshow>(Main.shop, "Slideshow");
		}
		// The pack slideshow is looked up only under the in-app condition used throughout this
		// method; otherwise xs2 stays null.
		if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp && xs2 == null)
		{
			xs2 = SuckLess.Find<Slideshow>(Main.shop, "Slideshow Pack");
		}
		if (tab == 0)
		{
			shop_list = xs1;
			xs1.Visible(true);
			if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
			{
				xs2.Visible(false);
			}
		}
		else if (tab == 1)
		{
			// Without the pack slideshow, shop_list becomes null here and the method returns
			// below.
			shop_list = xs2;
		}
		if (!shop_list)
		{
			return;
		}
		// Owning every image sets the pack tab's slide count to 0, which hides its buy controls
		// and shows the coming-soon label.
		int boardCount = shop_list.children.Count;
		if (tab == 1 && OwnAllImages())
		{
			boardCount = 0;
			if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
			{
				xs2.Visible(false);
			}
			xs1.Visible(false);
		}
		else if (tab == 0)
		{
			if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
			{
				xs2.Visible(false);
			}
			xs1.Visible(true);
		}
		else if (tab == 1)
		{
			xs1.Visible(false);
			if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
			{
				xs2.Visible(true);
			}
		}
		shop_next = SuckLess.Find<ButtonSprite>(this, "BTN Shop Next");
		shop_prev = SuckLess.Find<ButtonSprite>(this, "BTN Shop Prev");
		// The arrows need at least two slides; the buy controls below need at least one.
		bool visible = boardCount > 1;
		shop_next.SetVisible(visible);
		shop_prev.SetVisible(visible);
		ButtonSprite buy_coins = SuckLess.Find<ButtonSprite>(this, "BTN Buy With Coins");
		if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
		{
			buy_money = SuckLess.Find<ButtonSprite>(this, "BTN Buy With Money");
			buy_pack = SuckLess.Find<ButtonSprite>(this, "BTN Buy Pack With Money");
		}
		visible = boardCount > 0;
		// Calls NowCost every frame, so the label and CloudManager.shopPrice follow every change
		// in owned pictures.
		SuckLess.Find<UILabel>(this, "lbl_price_left").text = string.Empty + NowCost();
		buy_coins.SetVisible(tab == 0 && visible);
		if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
		{
			if ((bool)buy_money)
			{
				buy_money.SetVisible(tab == 0 && visible);
			}
			if ((bool)buy_pack)
			{
				buy_pack.SetVisible(tab == 1 && visible);
			}
		}
		PSD_Layer lbl_price = SuckLess.Find<PSD_Layer>(this, "lbl_price_left");
		if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
		{
			lbl_money = SuckLess.Find<PSD_Layer>(this, "lbl_price_right");
			lbl_money_pack = SuckLess.Find<PSD_Layer>(this, "lbl_price_pack");
		}
		lbl_price.is_visible = tab == 0 && visible;
		if (!CheckAmazon.is_Amazon && PluginScript.Instance.inApp)
		{
			if ((bool)lbl_money)
			{
				lbl_money.is_visible = tab == 0 && visible;
			}
			if ((bool)lbl_money_pack)
			{
				lbl_money_pack.is_visible = tab == 1 && visible;
			}
		}
		string text = string.Empty;
		if (tab == 0)
		{
			int current = slideshow.current;
			if (current >= 0 && current < slideshow.children.Count)
			{
				Transform transform = slideshow.children[slideshow.current];
				if (transform == null)
				{
					return;
				}
				HasIndex hasIndex = transform.gameObject.Get<HasIndex>();
				int index = hasIndex.index;
				// Maps a picture index to a store entry. For example, index 3 gives entry 2, and
				// index 8 gives entry 7, shifted to 11 when the list has more than 11 entries.
				int num2 = index - 1;
				if (num2 >= 7 && num2 + 4 < PluginScript.Instance.listInApp.Count)
				{
					num2 += 4;
				}
				// When no store price is known, the translated "buy" text is shown instead.
				if (!string.IsNullOrEmpty(PluginScript.Instance.listInApp[num2].price))
				{
					text = PluginScript.Instance.listInApp[num2].price;
				}
				else
				{
					text = TextManager.translate["buy"];
				}
				if (!CheckAmazon.is_Amazon && lbl_money != null && PluginScript.Instance.inApp)
				{
					lbl_money.gameObject.Get<UILabel>().text = text;
				}
			}
		}
		PSD_Layer icn_coin = SuckLess.Find<PSD_Layer>(this, "shop_icn_coin_buy");
		icn_coin.is_visible = tab == 0 && visible;
		PSD_Layer layer = SuckLess.Find<PSD_Layer>(this, "lbl_comingsoon");
		// The coming-soon label shows only when there are no slides, and the identifier, border
		// and identifier background show only when there is at least one.
		layer.is_visible = !visible;
		lbl_image_ident.gameObject.Get<PSD_Layer>().is_visible = visible;
		layer = SuckLess.Find<PSD_Layer>(this, "tmp_picture_border");
		layer.is_visible = visible;
		SuckLess.Find<PSD_Layer>(this, "shop_bg_images_ident").gameObject.SetActive(visible);
		if (tab == 0)
		{
			// For example, "3 / 10" when the current slide is 2 of 10.
			lbl_image_ident.text = slideshow.current + 1 + " / " + boardCount;
		}
		else if (slideshowPack.current == 0)
		{
			// The first pack slide shows how many images the images slideshow holds, using the
			// singular or plural word, together with the first store entry's price or the "buy"
			// text.
			int count = xs1.children.Count;
			string unit = (count != 1) ? TextManager.translate["images"] : TextManager.translate["image"];
			lbl_image_ident.text = count + " " + unit;
			if (string.IsNullOrEmpty(PluginScript.Instance.listInApp[0].price) || CheckAmazon.is_Amazon)
			{
				lbl_money_pack.GetComponent<UILabel>().text = TextManager.translate["buy"];
			}
			else
			{
				lbl_money_pack.GetComponent<UILabel>().text = PluginScript.Instance.listInApp[0].price;
			}
		}
		else if (slideshowPack.current == 1)
		{
			// The second pack slide shows no count and a "download" label.
			lbl_image_ident.text = string.Empty;
			lbl_money_pack.GetComponent<UILabel>().text = TextManager.translate["download"];
		}
	}

	private int NowCost()
	{
		// Counts owned pictures whose index is above 0, so the picture with index 0 never raises
		// the price.
		int owned = 0;
		for (int i = 0; i < Pictures.Count; i++)
		{
			if (Pictures.Items[i].index > 0 && Pictures.Items[i].available.Value)
			{
				owned++;
			}
		}
		int price = 0;
		// The price is chosen by owned count: 0 uses Pref.firstPrice, 3 owned gives 2040, and 8 or
		// more stay at 4080.
		switch (owned)
		{
		case 0:
			price = Pref.firstPrice;
			break;
		case 1:
			price = 408;
			break;
		case 2:
			price = 1360;
			break;
		case 3:
			price = 2040;
			break;
		case 4:
			price = 2448;
			break;
		case 5:
			price = 2720;
			break;
		case 6:
			price = 3400;
			break;
		case 7:
			price = 3808;
			break;
		case 8:
			price = 4080;
			break;
		default:
			price = 4080;
			break;
		}
		// Storing the price here is how tutorial step 2 knows the amount to show.
		CloudManager.Instance.shopPrice = price;
		return price;
	}

	private IEnumerator CoinLoop()
	{
		// After 0.5 s, the coin sound restarts in loop mode and is stopped 1.5 s later.
		yield return new WaitForSeconds(0.5f);
		MakeSound.I.sfx_ingame_coins_loop.loop = true;
		Extend_Sound.P(MakeSound.I.sfx_ingame_coins_loop);
		yield return new WaitForSeconds(1.5f);
		MakeSound.I.sfx_ingame_coins_loop.Stop();
	}

	public void goPromo()
	{
		// Switches to the pack tab on its second slide and hides the first one; Update then
		// renders tab 1 and highlights the Pack button.
		tab = 1;
		slideshowPack.current = 1;
		slideshowPack.children[0].gameObject.SetActive(false);
		slideshowPack.children[1].gameObject.SetActive(true);
		SuckLess.Find<ButtonSprite>(this, "BTN Shop Images").state = 0;
	}

	private void OnEnable()
	{
		// Re-evaluates the new-picture icon each time the shop is shown.
		CheckIfIsNewPicture();
	}
}
