/*
 * Runs a silhouette-matching game of numobjetMax rounds drawn from the objets JSON resource.
 * initGame loads and shuffles every object name, makes tokens img1 to img5 draggable and starts
 * the first round. initSilhouette fills the tokens with the round's object and four others, tints
 * the imgS sprite black and slides everything in. Dropping the matching token near imgS locks
 * dragging, advances the progress bar and plays a sound sequence whose end calls questionSuivante.
 * That method clears the board and either schedules the next round or, after the last one, plays
 * the ending and calls gotoAccueil.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class Silhouettes : SceneBase
{
    GameObject canvas;
    GameObject container;
    GameObject carte;
    /// <summary>
    /// Round count: the progress bar is sized with it, and questionSuivante ends the game when
    /// numobjet reaches it, so objetsListAll needs at least this many names.
    /// </summary>
    int numobjetMax = 6;
    int delayApparitionJetons = 1;
    int numobjet;
    string objet;
    GameObject currentJeton;
    JSONObject objetsJSON;
    List<string> objetsListAll;
    List<string> objetsListIntrus;
    GameObject progressBar;
    void Start()
    {
        SceneInited();
        initGame();
    }

    public void initGame()
    {
        canvas = gameObject;
        container = canvas.transform.Find("container").gameObject;
        carte = container.transform.Find("carte").gameObject;
        progressBar = container.transform.Find("progressBar").gameObject;
        objetsJSON = JSONObject.Create(Resources.Load<TextAsset>("objets").text);
        InitObservers();
        objetsListAll = getListObjets();
        objetsListAll.Shuffle(5);
        for (int i = 1; i < 6; i++)
        {
            GameObject jeton = carte.transform.Find("img" + i).gameObject;
            // Each token's InitialProperties.initialPosition is where it slides at round start and
            // where it returns after a failed drop.
            InitialProperties.CreateComponent(jeton);
            SimpleDrag sd = SimpleDrag.CreateComponent(jeton, jeton, true);
            sd.onBtDown = onDownJeton;
            sd.onBtUp = onUpjeton;
        }
        InitialProperties.CreateComponent(carte.transform.Find("imgS").gameObject);
        // The silhouette starts at the imgS_ marker; initSilhouette then tweens it to its
        // initialPosition.
        carte.transform.Find("imgS").localPosition = carte.transform.Find("imgS_").localPosition;

        ClipSonArray.create(new List<string>() {"silhouette_title", "delay2", "silhouette_instruction"});
        instruction = new List<string>() { "silhouette_instruction" };
        progressBar.GetComponent<Progress>().init(numobjetMax,GameData.colorNormal,GameData.colorLight,50);
        initSilhouette();
    }

    void initSilhouette()
    {
        objet = objetsListAll[numobjet];
        objetsListIntrus = new List<string>() { objet };
        // getListObjets excludes the answer, so the JSON must hold at least four other objects to
        // fill the five tokens.
        objetsListIntrus.AddRange(getListObjets(objet).Take(4).ToList());
        objetsListIntrus.Shuffle(5);
      
        for (int i = 1; i < 6; i++)
        {
            GameObject jeton = carte.transform.Find("img" + i).gameObject;
            GameObject pos = carte.transform.Find("img" + i + "_").gameObject;
            // onUpjeton and questionSuivante recognise the answer by sprite.name == objet, so each
            // texture must be named exactly as its obj string.
            jeton.transform.Find("img").GetComponent<Image>().sprite = Resources.Load<Sprite>("textures/" + objetsListIntrus[i - 1]);
            jeton.transform.Find("ombre").gameObject.SetActive(false);
            jeton.transform.localPosition = pos.transform.localPosition;
            jeton.transform.localRotation = Quaternion.Euler(pos.transform.localEulerAngles);
            InitialProperties ip = jeton.GetComponent<InitialProperties>();
            // Staggered start: token 3 begins after 0.1*3 + 1 = 1.3 seconds.
            LeanTween.moveLocal(jeton, new Vector3(ip.initialPosition.x, ip.initialPosition.y, 0), 0.4F).setEaseOutQuad().delay = 0.1f * i + delayApparitionJetons;
            LeanTween.rotateLocal(jeton, new Vector3(), 0.4F).setEaseInQuad().delay = 0.1f * i + delayApparitionJetons;
        }


        GameObject jetonSilhouette = carte.transform.Find("imgS").gameObject;
        jetonSilhouette.transform.Find("img").GetComponent<Image>().sprite = Resources.Load<Sprite>("textures/" + objet);
        jetonSilhouette.transform.Find("img").GetComponent<Image>().color = new Color32(0, 0, 0, 255);
        startTween();
        LeanTween.moveLocal(jetonSilhouette, jetonSilhouette.GetComponent<InitialProperties>().initialPosition, 0.9F).setEaseOutQuad();

        activeJetons(true);
    }

    void startTween()
    {
        sfx("carte",0.4f,false);
    }

    void onDownJeton(object _jeton)
    {
        // If a token is still held, it is dropped first, so it is judged or sent back before the
        // new one is tracked.
        if (currentJeton)
        {
            onUpjeton(currentJeton);
        }
        currentJeton = _jeton as GameObject;
        ClipSonArray.kill();
        currentJeton.transform.SetAsLastSibling();
        currentJeton.transform.localRotation = Quaternion.Euler(new Vector3());
    }
    void onUpjeton(object _jeton)
    {
        GameObject jeton = _jeton as GameObject;
        float d = Vector3.Distance(carte.transform.Find("imgS").position, jeton.transform.position);
        // A match needs both the right sprite and a drop within 15 world units of the silhouette's
        // position.
        if (jeton.transform.Find("img").GetComponent<Image>().sprite.name == objet && d<15)
        {
            // Dragging stays off until the next initSilhouette, so no other drop is judged during
            // the reward sequence.
            activeJetons(false);
            LeanTween.move(jeton, new Vector3(carte.transform.Find("imgS").position.x, carte.transform.Find("imgS").position.y, 0),0.2f).setEaseOutQuad();
            progressBar.GetComponent<Progress>().select(numobjet+1);
            finQuestion();
            pouf(new Vector3(carte.transform.Find("imgS").position.x, carte.transform.Find("imgS").position.y, 0),true);
        }
        else
        {
          // Only a wrong token dropped near the silhouette plays the error sound; farther drops
          // just slide home.
          if(d<15)
          {
             ClipSonArray.create(new List<string>() { "$fxbad1"});
          }
           
            InitialProperties ip = jeton.GetComponent<InitialProperties>();
            LeanTween.moveLocal(jeton, new Vector3(ip.initialPosition.x, ip.initialPosition.y, 0), 0.4F).setEaseOutQuad();
        }
        currentJeton = null;
    }


    void finQuestion()
    {
        ClipSonArray clip = ClipSonArray.create(new List<string>() {"$fxmagie",objet.ToLower(), SoundsUtils.randomBravo() });
        clip.finSon = questionSuivante;
    }

    void questionSuivante()
    {
        for (int i = 1; i < 6; i++)
        {
            GameObject jeton = carte.transform.Find("img" + i).gameObject;
            GameObject pos = carte.transform.Find("img" + i + "_").gameObject;
            // Wrong tokens return to their img{i}_ markers; the matched one, already on imgS,
            // leaves with the silhouette toward imgS_ after 0.5 seconds.
            if (jeton.transform.Find("img").GetComponent<Image>().sprite.name != objet)
            {
                LeanTween.moveLocal(jeton, new Vector3(pos.transform.localPosition.x, pos.transform.localPosition.y, 0), 0.4F).setEaseOutQuad();
            }
            else
            {
                LeanTween.moveLocal(jeton, carte.transform.Find("imgS_").localPosition, 0.4F).setEaseInBack().setOnStart(startTween).delay = 0.5f;
            }
        }
        LeanTween.moveLocal(carte.transform.Find("imgS").gameObject, carte.transform.Find("imgS_").localPosition, 0.4F).setEaseInBack().delay = 0.5f;
        numobjet++;
        // With numobjetMax at 6, the sixth match makes numobjet 6 and ends the game; otherwise the
        // next round starts one second later, called by name through Invoke.
        if (numobjet == numobjetMax)
        {
            ClipSonArray clip = ClipSonArray.create(new List<string>() {"silhouette_end"});
            clip.finSon = gotoAccueil;
        }
        else {Invoke("initSilhouette", 1f);}
    }


    // retourne une liste d'objets
    List<string> getListObjets(string exclu = "")
    {
        List<string> tmp = new List<string>();
        // Collects each entry's obj string from the objets array, skipping entries equal to exclu,
        // then shuffles the result.
        for (int i = 0; i < objetsJSON["objets"].Count; i++)
        {
            if(objetsJSON["objets"][i]["obj"].str!=exclu)
            tmp.Add(objetsJSON["objets"][i]["obj"].str);
        }
        tmp.Shuffle(5);
        return tmp;
    }

    void activeJetons(bool active)
    {
        for (int i = 1; i < 6; i++)
        {
            GameObject jeton = carte.transform.Find("img" + i).gameObject;
            jeton.GetComponent<SimpleDrag>().active(active);
        }
    }
}
