/*
 * show() instantiates the parentalGate prefab and keeps it in the static parental field. Start
 * fades in the background, slides in the panel, wires buttons bt0 to bt9 and shows a product of
 * two factors, each intEntre1et(4)+5, in rich text. Two digit taps form the answer: a match plays
 * a chime and one second later posts ParentalOK, and any other answer posts ParentalKO. Both paths
 * destroy the instance held in parental.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class PGate : SceneBase{

	GameObject fond;
	GameObject operation;
	Text txtOpperation;
	int rez;
	string coul;
	int nTouched;
	/// <summary>
	/// First digit entered; it is compared only after the second tap.
	/// </summary>
	int t1=-1;


	public static GameObject parental;
	public static void show()
	{
		parental = UnityEngine.Object.Instantiate(Resources.Load("parentalGate")) as GameObject;
	}
	void Start () {
		coul = GameData.dataJson["colors"]["normal"].str;

		fond = transform.Find("fond").gameObject;
		// Tapping the background before the second digit counts as a failed attempt.
		SimpleUiButton.CreateComponent(fond, null).onClick = cancelParental;

		operation = transform.Find("operation").gameObject;
		txtOpperation =operation.transform.Find("txtOpperation").GetComponent<Text>();

		operation.transform.Find("imageCalculette").GetComponent<Image>().sprite = Resources.Load<Sprite>("controle_parental");

		fond.GetComponent<Image>().rectTransform.sizeDelta = gameObject.GetComponent<RectTransform>().sizeDelta;
		setAlpha(fond,0f);
		LeanTween.alpha(fond.GetComponent<RectTransform>(), 0.7F, 0.3f).delay = 0.1f;


		LeanTween.moveLocalY(operation, 0F, 0.5F).setEaseOutBack().setOnStart(()=>{
			sfx("carte",1f,false);

		}).delay = 0.4F;


		for(int i = 0;i<10;i++){
			GameObject bt =operation.transform.Find("bt"+i).gameObject;
			SimpleUiButton btTemp =  SimpleUiButton.CreateComponent(bt, i);
			btTemp.onClick = clicNumber;
		}

		int v1 = intEntre1et(4)+5;
		int v2 = intEntre1et(4)+5;
		rez = v1 * v2;
		string result = "<color="+coul+">"+v1+"</color> x <color="+coul+">"+v2+"</color> = ";

		txtOpperation.supportRichText = true;
		txtOpperation.text = result;
	}

	public void clicNumber(object obj)
	{
		// Taps after the second are ignored, so the answer is judged and a result scheduled only
		// once.
		if(nTouched>=2)return;
		nTouched++;

		int nb = Convert.ToInt32(obj);
		txtOpperation.text += "<color="+coul+">"+nb+"</color>";
		if(nTouched==2)
		{
			// Tens digit first: for 6 x 7 = 42, taps 4 then 2 give 10*4 + 2 = 42.
			if(rez== (10*t1) + nb){
				ClipSon.create("ting1","sfx",1,false);
				Invoke("ok",1f);
			}
			else
			{
				ClipSon.create("bad1","sfx",1,false);
				Invoke("ko",1f);
			}
		}
		else{t1 = nb;}

	}

	public void ok()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, GameEvents.ParentalOK);
		UnityEngine.Object.Destroy(parental);
		
	}
	public void ko()
	{
		NotificationCenter.DefaultCenter.PostNotification(this, GameEvents.ParentalKO);
		UnityEngine.Object.Destroy(parental);
	}

	public void cancelParental(object obj=null)
	{
		// Once two digits are in, ok or ko is already scheduled, so a background tap cannot post a
		// second result.
		if(nTouched>=2)return;
		ko();
	}
}
