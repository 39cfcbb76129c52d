/*
 * Two mini-game scenes and a small card component. MaxilotoQuestion reads boards from the "loto"
 * JSON resource and shows the chosen board's six images. It then lays out draggable tokens: the
 * board's own six, plus images taken from other boards, in a number that depends on the level. A
 * token dropped near its own cell snaps onto it, and the sixth snap starts the ending sequence,
 * which posts "nextQuestion". Memory first shows three level buttons, then deals a grid of
 * face-down cards holding each picked object twice, flips cards on click and keeps matched pairs
 * until every card is found. Its kill flag blocks clicks while cards animate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

    /// <summary>
    /// Control runs Start, initGame, initLoto, then initJetons 1.3 s later; the drag callbacks
    /// onDownJeton and onUpjeton then drive play until numPoses reaches 6.
    /// </summary>
    public class MaxilotoQuestion : SceneBase {
        private GameObject canvas;
        private GameObject container;
        private GameObject carte;
        private GameObject envrac;
        private int niveau = 1;
        private GameObject niveauVrac;
        private int numPlanche = 3;
        /// <summary>
        /// One list of image names per board, in JSON order, so index 0 is board 1.
        /// </summary>
        private List<List<string>> planches = new List<List<string>>();
        /// <summary>
        /// Count of tokens snapped onto the card; the board has six cells, img1 to img6.
        /// </summary>
        private int numPoses;
        private JSONObject lotoJSON;
        private GameObject currentJeton;
        private List<GameObject> envracList;
        private Color colorSelection;
        private List<string> listChoix;
        /// <summary>
        /// Images from every board except the chosen one, shuffled; distractor tokens are taken
        /// from its front.
        /// </summary>
        private List<string> listIntrus;
        private List<string> planche;
        /// <summary>
        /// Every token created, kept so the unplaced ones can be sent back and locked once the
        /// board is complete.
        /// </summary>
        private List<GameObject> lesJetons;
        private void Start () {
            initGame ();
        }
        public void initGame () {
            lotoJSON = JSONObject.Create (Resources.Load<TextAsset> ("loto").text);
            niveau = Maxiloto.getLevel ();
            numPlanche = Maxiloto.getNumPlanche ();
            // Loto datas
            for (int j = 0; j < lotoJSON ["planches"].Count; j++) {
                planches.Add (new List<string> ());
                for (int k = 0; k < lotoJSON ["planches"] [j] ["planche"].Count; k++) {
                    planches [j].Add (lotoJSON ["planches"] [j] ["planche"] [k].str);
                }
            }
            canvas = gameObject;
            container = canvas.transform.Find ("container").gameObject;
            carte = container.transform.Find ("carte").gameObject;
            envrac = container.transform.Find ("envrac").gameObject;

            ClipSonArray.create (new List<string> () { "instruction" });
              // The card gets this component before initLoto moves it off screen; initLoto then
              // reads its initialPosition as the target of the slide-in.
              DestinationProperties.CreateComponent (carte);
            InitObservers ();
            initLoto ();
        }
        private void initLoto () {

            // Title and instruction are voiced only when Maxiloto reports the first question;
            // later questions go straight to play.
            if (Maxiloto.isFirst ()) {
                ClipSonArray.create (new List<string> () { "loto_title", "delay0.8", "loto_instruction"});
            }
            instruction = new List<string> (){ "loto_instruction" };

            lesJetons = new List<GameObject> ();
            // All four level containers start hidden; initJetons shows only the one matching
            // niveau.
            for (int i = 1; i < 5; i++) {
                envrac.transform.Find ("niveau" + i).gameObject.SetActive (false);
            }
            listIntrus = new List<string> ();
            Color col;
            // numPlanche is 1-based, so board 3 reads lotoJSON["planches"][2].
            ColorUtility.TryParseHtmlString (lotoJSON ["planches"] [numPlanche - 1] ["col"].str, out col);
            ColorUtility.TryParseHtmlString (lotoJSON ["planches"] [numPlanche - 1] ["coljeton"].str, out colorSelection);
            planche = planches [numPlanche - 1];

            // Skipping the chosen board means distractors come only from the other boards' lists.
            for (int j = 0; j < planches.Count; j++) {
                if (j != (numPlanche - 1)) {
                    listIntrus.AddRange (planches [j]) ;
                }
            }
            carte.transform.Find ("fondCarte").gameObject.GetComponent<Image> ().color = col;
            listIntrus.Shuffle (5);
            // Cells img1 to img6 take planche[0] to planche[5], so the board needs at least six
            // entries.
            for (int i = 1; i < 7; i++) {
                carte.transform.Find ("img" + i).Find ("img").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("textures/" + planche [i - 1]);
                carte.transform.Find ("img" + i).Find ("ombre").GetComponent<Image> ().sprite = Resources.Load<Sprite> ("ombreSimple");
            }
            // The card starts off screen, tilted 25 degrees, and eases to its rest pose over 1.5
            // s; the tokens are scheduled at 1.3 s, just before it settles.
            carte.transform.localPosition = new Vector3 (980, 1150, 0);
            carte.transform.localRotation = Quaternion.Euler (0, 0, 25);
            Vector3 final = carte.GetComponent<DestinationProperties> ().initialPosition;
            LeanTween.moveLocal (carte, new Vector3 (final.x, final.y, 0), 1.5f).setEaseOutQuint ();
            LeanTween.rotateLocal (carte, new Vector3 (), 1.5f).setEaseOutQuint ();
            Invoke ("initJetons", 1.3f);
        }
        private void initJetons () {
            int nbIntrus = 0;
            // Distractors per level: 1 gives 0, 2 gives 3, 3 gives 6, 4 or more gives 12; a level
            // below 1 also gives 0.
            if (niveau == 1) {
                nbIntrus = 0;
            } else if (niveau == 2) {
                nbIntrus = 3;
            } else if (niveau == 3) {
                nbIntrus = 6;
            } else if (niveau >= 4) {
                nbIntrus = 12;
            }
            listChoix = new List<string> ();
            listChoix.AddRange (planche );
            // Board names come first and distractors after, so level 3 gives 6 + 6 = 12 names.
            // Take stops early if listIntrus holds fewer.
            listChoix.AddRange(listIntrus.Take(nbIntrus).ToList());

            niveauVrac  = envrac.transform.Find ("niveau" + niveau).gameObject;
            niveauVrac.SetActive(true);
            // Each level container holds slot objects and, for each, a twin named with a trailing
            // "_" that is the token's start point, so half the child count is the token count. The
            // scan covers only the first l children, so the slots must come before their twins.
            int l = niveauVrac.transform.childCount / 2;

            envracList = new List<GameObject> ();

            for(int i = 0 ; i < l ; i++){
                if(niveauVrac.transform.GetChild(i).gameObject.name.IndexOf("_") == -1)
                    envracList.Add (niveauVrac.transform.GetChild (i).gameObject);
            }

            // Shuffling the slots, not the names, scatters the board tokens and distractors over
            // random spots.
            envracList.Shuffle (5);
            // Example: a container with 18 children gives l = 9, that is six board tokens and
            // three distractors at level 2. Both listChoix and envracList must hold at least l
            // entries.
            for (int i = 0; i < l; i++) {
                GameObject jeton =  Instantiate (Resources.Load ("jetonprefab")) as GameObject;
                lesJetons.Add(jeton);
                jeton.name = listChoix [i];
                jeton.transform.SetParent (envracList [i].transform.parent);
                jeton.transform.localPosition = new Vector3 (envracList [i].transform.localPosition.x, envracList [i].transform.localPosition.y, 0);
                jeton.transform.localScale = new Vector3 (1.1f, 1.1f, 1.1f);
                jeton.transform.rotation = Quaternion.Euler (new Vector3 (0, 0, Random.Range (-30, 30)));
                jeton.GetComponent<Jeton> ().initComponent ("textures/" + listChoix [i], true);
                SimpleDrag jetonDrag = SimpleDrag.CreateComponent (jeton, jeton);
                jetonDrag.onBtDown = onDownJeton;
                jetonDrag.onBtUp = onUpjeton;
                InitialProperties jetonInitialProperties = InitialProperties.CreateComponent (jeton, jeton);
                // Only board images get a destinationPosition. Distractors keep the zero vector,
                // which onUpjeton reads as having no target.
                int index = planche.IndexOf(listChoix [i]);
                if(index != -1){
                    GameObject toPlace = carte.transform.Find("img"+(index+1)).gameObject;
                    
                    jeton.GetComponent<Jeton>().destinationPosition = new Vector3(toPlace.transform.localPosition.x,toPlace.transform.localPosition.y,0);
                }
                DestinationProperties.CreateComponent(jeton);
                // Both property components were created while the token sat on its slot. The token
                // now jumps to the "_" twin and tweens back to that recorded spot, taking 0.2 to
                // 0.5 s after a delay of 0.1 to 0.5 s.
                Transform thisEnvrac = niveauVrac.transform.Find(envracList[i].name + "_");
                jeton.transform.localPosition = new Vector3(thisEnvrac.localPosition.x,thisEnvrac.localPosition.y,0);
                LeanTween.moveLocal (jeton, new Vector3 (jetonInitialProperties.initialPosition.x, jetonInitialProperties.initialPosition.y, 0), Random.Range (0.2f, 0.5f)).setEaseOutQuad ().setDelay (Random.Range (0.1f, 0.5f));
            
            }

        }
        /// <summary>
        /// Presses are ignored while pinch zoom is active. A token still held is dropped through
        /// onUpjeton first, so at most one token is current.
        /// </summary>
        void onDownJeton (object jeton) {
            if (PinchToZoom.zooming) {
                return;
            }
            if (currentJeton) {
                onUpjeton (currentJeton);
            }
            currentJeton = jeton as GameObject;
            ClipSonArray.kill();
            // Moving the token to last sibling draws it above the others; its random tilt is
            // cleared while dragging.
            currentJeton.transform.SetAsLastSibling ();
            currentJeton.transform.localRotation = Quaternion.Euler (new Vector3 ());
        }

        /// <summary>
        /// A drop counts only for a token that has a target and lies within 15 world units of its
        /// cell. A counted token is locked, tweened onto the cell, reparented to it and tinted with
        /// the board's token colour.
        /// </summary>
        void onUpjeton (object _jeton) {
            GameObject jeton = _jeton as GameObject;
            bool noGood = true;
            if(jeton.GetComponent<Jeton>().destinationPosition != new Vector3()){
                // IndexOf plus one turns the name into a cell number, so a token named planche[2]
                // belongs to img3.
                int placeIndex = planche.IndexOf(jeton.name) + 1;
                // The distance uses world positions, so the 15-unit threshold is in world units
                // rather than the card's local units.
                float dist = Vector3.Distance(carte.transform.Find("img"+placeIndex).position,jeton.transform.position);
                if(dist < 15f){
                    jeton.GetComponent<SimpleDrag>().active(false);
                    LeanTween.move(jeton,new Vector3(carte.transform.Find("img"+placeIndex).position.x,carte.transform.Find("img"+placeIndex).position.y,0),0.2f).setEaseOutQuad();
                    jeton.transform.SetParent(carte.transform.Find("img"+placeIndex).transform);
                    jeton.GetComponent<Jeton>().select(true,colorSelection);

                    noGood = false;
                    numPoses++;
                    sfx("good2", 1, false);
                } 
            }
            
            // Distractors, and board tokens dropped too far away, play the bad sound and ease back
            // to their starting local position and rotation.
            if (noGood == true) {
                sfx("bad1");
                InitialProperties jetonInitialProperties = jeton.GetComponent<InitialProperties> ();
                LeanTween.moveLocal (jeton, new Vector3 (jetonInitialProperties.initialPosition.x, jetonInitialProperties.initialPosition.y, 0), 0.4f).setEaseOutQuad ();
                jeton.transform.localRotation = jetonInitialProperties.initialRotation;
            } 
            currentJeton = null;
            // The sixth snap completes the board. Every token still draggable returns to its
            // recorded position with a random delay of 0.1 to 1 s and is locked, and finNiveau
            // follows 1.3 s later.
            if (numPoses == 6) {
                NotificationCenter.DefaultCenter.PostNotification (this, "affichePicto");
                for(int i = 0 ; i < lesJetons.Count; i++){
                    GameObject jeton2 = lesJetons[i];
                    DestinationProperties destProp = jeton2.GetComponent<DestinationProperties>();
                    if(jeton2.GetComponent<DragHandler>().IsDragable){
                        LeanTween.moveLocal (jeton2, new Vector3 (destProp.initialPosition.x, destProp.initialPosition.y,0), 0.3f).setEaseOutQuad ().setDelay (Random.Range (0.1f, 1));
                        jeton2.GetComponent<SimpleDrag>().active(false);
                    }
                }
                Invoke ("finNiveau", 1.3f);
            }
        }

        /// <summary>
        /// The container scales back to 1 and the card dips to y = -30. On the last question,
        /// "loto_fin" plays and the card leaves after 3.5 s; otherwise a random bravo and a 2 s
        /// pause play and the card leaves after 2 s. In both cases nextQuestion runs when the sound
        /// sequence ends.
        /// </summary>
        void finNiveau () {
            LeanTween.scale (container, new Vector3 (1, 1, 1), 0.5f).setEaseOutQuad ();
            LeanTween.moveLocal (carte, new Vector3 (carte.transform.localPosition.x, -30f, 0), 0.5f).setEaseOutQuad ();
            if(Maxiloto.isLast()){
                ClipSonArray.create (new List<string> () { "loto_fin" }).finSon = nextQuestion;
                LeanTween.moveLocal (carte, new Vector3 (-900, -1300f, 0), 1.5f).setEaseOutQuint ().setDelay (3.5f);
                LeanTween.rotateLocal (carte, new Vector3 (0, 0f, -75), 1.5f).setEaseOutQuint ().setDelay (3.5f);
            }else{
                LeanTween.moveLocal (carte, new Vector3 (-900, -1300f, 0), 1.5f).setEaseOutQuint ().setDelay (2f);
                LeanTween.rotateLocal (carte, new Vector3 (0, 0f, -75), 1.5f).setEaseOutQuint ().setDelay (2f);
                ClipSonArray.create (new List<string> (){SoundsUtils.randomBravo(),"delay2"}).finSon = nextQuestion;
            }
            
        }
        /// <summary>
        /// Control leaves this scene only through this notification on the default
        /// NotificationCenter.
        /// </summary>
        void nextQuestion () {
            NotificationCenter.DefaultCenter.PostNotification (this, "nextQuestion");
        }
    }
    /// <summary>
    /// Control runs Start, then selectLevel; a button click calls levelSelected, which schedules
    /// setUpMemory 0.9 s later; setUpMemory calls initGame to deal the grid, and clickCard handles
    /// play.
    /// </summary>
    public class Memory : SceneBase {
        private GameObject canvas;
        private GameObject container;
        private JSONObject objetsJSON;
        private List<MemoryCard> frontCards;
        private Transform cards;
        private List<ArrayList> cardNames;
        private int cols;
        private int rows;
        private int nPaires;
        private List<string> objetsList = new List<string> ();
        private List<string> objetsMemory = new List<string> ();
        private GameObject choixNiveau;
        /// <summary>
        /// While true, card clicks are ignored. It starts true so nothing can be clicked during the
        /// deal; affiche and dekill clear it.
        /// </summary>
        bool kill = true;
        /// <summary>
        /// niveau, interval, decalY and scaleCartes are overwritten by levelSelected and
        /// setUpMemory before any card is built.
        /// </summary>
        int niveau = 3;
        float interval = 300;
        float decalY = -300;
        float scaleCartes = 1;

        // Use this for initialization
        void Start () {
            canvas = gameObject;
            container = canvas.transform.Find ("container").gameObject;
            choixNiveau = container.transform.Find("choixNiveau").gameObject;
            SceneInited ();
            InitObservers ();
            selectLevel();
        }

        void selectLevel(){
            JSONObject gameData = JSONObject.Create (Resources.Load<TextAsset> ("gameData").text);
            GameObject pictos =  choixNiveau.transform.Find("pictos").gameObject;
            // The preview pictos show the gameData "imgmemory" image face-up on img1 and img4 and
            // the face texture on img2 and img3.
            pictos.transform.Find("img1").GetComponent<Jeton>().initComponent("textures/"+gameData["imgmemory"].str, true);
            pictos.transform.Find("img2").GetComponent<Jeton>().initComponent("textures/face", false);
            pictos.transform.Find("img3").GetComponent<Jeton>().initComponent("textures/face", false);
            pictos.transform.Find("img4").GetComponent<Jeton>().initComponent("textures/"+gameData["imgmemory"].str, true);

            // Each button passes its number, 1 to 3, to levelSelected as obj.
            SimpleUiButton.CreateComponent(choixNiveau.transform.Find("bt1").gameObject, 1, Selectable.Transition.Animation).onClick = levelSelected;
            SimpleUiButton.CreateComponent(choixNiveau.transform.Find("bt2").gameObject, 2, Selectable.Transition.Animation).onClick = levelSelected;
            SimpleUiButton.CreateComponent(choixNiveau.transform.Find("bt3").gameObject, 3, Selectable.Transition.Animation).onClick = levelSelected;

            LeanTween.moveLocalY(pictos,150,0.7f).setEaseOutQuad();
            animBt(choixNiveau.transform.Find("bt1").gameObject,0.3f);
         animBt(choixNiveau.transform.Find("bt2").gameObject,0.4f);
         animBt(choixNiveau.transform.Find("bt3").gameObject,0.5f);

        // The narration contains evenement markers. csaEvent treats each event name as a button
        // number and highlights that button while its level name is spoken.
        ClipSonArray csa = ClipSonArray.create (new List<string> (){"memory_title","delay0.8","memory_niveau","evenement1","facile","evenement2","moyen","evenement3","difficile","evenement4"});
        instruction = new List<string>(){"memory_niveau"};
        csa.evenement = csaEvent;
        }
        void animBt(GameObject g,float delay){
            moveObj(g,new Vector3(0,-500,0),0.5f,LeanTweenType.easeOutBack,delay);
        }
        void degageBt(GameObject g,float delay){
            LeanTween.moveLocalY(g,-809,0.4f).setEaseInQuart().setDelay(delay);
        }

        /// <summary>
        /// All three buttons return to normal size and the named one grows to 1.3; name "4" only
        /// clears the highlight.
        /// </summary>
        void csaEvent(string evtName){
            choixNiveau.transform.Find("bt1").localScale = new Vector3(1,1,1);
            choixNiveau.transform.Find("bt2").localScale = new Vector3(1,1,1);
            choixNiveau.transform.Find("bt3").localScale = new Vector3(1,1,1);
            if(evtName != "4"){
                choixNiveau.transform.Find("bt"+evtName).localScale = new Vector3(1.3f,1.3f,1.3f);

            }
        }

        /// <summary>
        /// The chosen button leaves last, after a 0.4 s delay, and the others after 0.1 s.
        /// setUpMemory is scheduled at 0.9 s, after the 0.7 s picto tween.
        /// </summary>
        void levelSelected(object obj){
            LeanTween.moveLocalY(choixNiveau.transform.Find("pictos").gameObject,825,0.7f).setEaseInQuart();
            niveau = Convert.ToInt32(obj);
            Invoke("setUpMemory",0.9f);
            ClipSonArray.kill();
            sfxBt(2);
            if(niveau == 1){
            degageBt(choixNiveau.transform.Find("bt1").gameObject,0.4f);
            degageBt(choixNiveau.transform.Find("bt2").gameObject,0.1f);
            degageBt(choixNiveau.transform.Find("bt3").gameObject,0.1f);
            
            }else if(niveau == 2){
            degageBt(choixNiveau.transform.Find("bt1").gameObject,0.1f);
             degageBt(choixNiveau.transform.Find("bt2").gameObject,0.4f);
            degageBt(choixNiveau.transform.Find("bt3").gameObject,0.1f);
            }else if(niveau == 3){
            degageBt(choixNiveau.transform.Find("bt1").gameObject,0.1f);
            degageBt(choixNiveau.transform.Find("bt2").gameObject,0.1f);
            degageBt(choixNiveau.transform.Find("bt3").gameObject,0.4f);
            
            }
               
        }
        void setUpMemory(){
        // Grid per level: 1 is 3 by 2 (3 pairs), 2 is 4 by 3 (6 pairs), anything else is 6 by 3 (9
        // pairs). interval is the spacing on both axes.
        if (niveau == 1) {
            cols = 3;
            rows = 2;
            interval = 450;
            decalY = -300;
            scaleCartes = 1.5f;

        } else if (niveau == 2) {
            cols = 4;
            rows = 3;
            interval = 300;
            decalY = -380;
            scaleCartes = 1.1f;

        } else {
            cols = 6;
            rows = 3;
            interval = 230;
            decalY = -300;
            scaleCartes = 0.85f;

        }
        // cols times rows must be even, and each case above is. The objets resource must list at
        // least nPaires names, which is 9 at the hardest level.
        nPaires = cols * rows / 2;
        objetsJSON = JSONObject.Create (Resources.Load<TextAsset> ("objets").text);
        objetsList = new List<string> ();
        for (int i = 0; i < objetsJSON ["objets"].Count; i++) {
            objetsList.Add (objetsJSON ["objets"] [i] ["obj"].str);
        }
        objetsList.Shuffle (5);


        objetsMemory = new List<string> ();
        for (int i = 0; i < nPaires; i++) {
            objetsMemory.Add (objetsList [i]);
        }

        ClipSonArray.create (new List<string> (){"delay0.8","memory_instruction"});
         instruction = new List<string>(){"memory_instruction"};
        initGame ();
        
        }

        void initGame () {
            // Adding the list to itself doubles it, so each name appears twice and the count
            // equals cols times rows; the shuffle then mixes the pairs.
            objetsMemory.AddRange (objetsMemory);
            objetsMemory.Shuffle (3);
            frontCards = new List<MemoryCard> ();
            cards = container.transform.Find ("Cards");
            cards.localPosition = new Vector3 (0, decalY, 0);
            float posY = 0;
            float espacement = interval;
            // The row is centred: at level 2, a spacing of 300 and 4 columns start at -450, giving
            // -450, -150, 150, 450. Rows stack upward from 0, and the whole grid is offset by
            // decalY.
            float posX = -(espacement * (cols - 1)) / 2;
            float posXInitial = posX;
            float espacementY = interval;

            int k = 0;
            GameObject g;
            for (int j = 0; j < rows; j++) {
                for (int i = 0; i < cols; i++) {
                    g = (GameObject) Instantiate (Resources.Load ("card"));
                    g.transform.SetParent (cards);
                    g.transform.localScale = new Vector3 (scaleCartes, scaleCartes, scaleCartes);
                    g.transform.localPosition = new Vector3 (posX, posY);
                    // A Y rotation of 180 shows the back. The card is then snapped to 120 and
                    // hidden, so affiche can swing it in to 180.
                    g.transform.localRotation = Quaternion.Euler (0, 180, 0);
                    Sprite sprt = Resources.Load<Sprite> ("textures/" + objetsMemory [k]);
                    g.transform.Find ("front").Find ("img").GetComponent<Image> ().sprite = sprt;
                    g.GetComponent<MemoryCard> ().name = objetsMemory [k];
                    g.SetActive (false);
                    LeanTween.rotateLocal (g, new Vector3 (0, 120, 0), 0);
                    // Cards created first get the longest delay: with 6 cards, k = 0 gives 6 (0.6
                    // s) and k = 5 gives 1 (0.1 s). Clicks unlock when the card receiving total
                    // minus 1 finishes, here 0.5 + 0.3 = 0.8 s.
                    int nAfficher = nPaires * 2 - k;
                    affiche (g, nAfficher);
                    k++;
                    initCard (g);
                    posX += espacement;
                }
                posX = posXInitial;

                posY += espacementY;
            }
        }

        /// <summary>
        /// The card is shown when its swing starts, after a delay of 0.1 s times k.
        /// </summary>
        void affiche (GameObject card, int k) {

            LeanTween.rotateLocal (card, new Vector3 (0, 180, 0), 0.3f)
                .setOnStart (() => {
                    card.SetActive (true);
                })
                .setOnComplete (() =>{
                    if(k==nPaires*2-1){
                        kill = false;
                    }
                })
                .setDelay (0.1f * k);
        }

        void fillCardNames () {
            cardNames = new List<ArrayList> ();

            for (int i = 1; i <= nPaires; i++) {
                ArrayList ar = new ArrayList ();
                ar.Add (objetsMemory [i - 1]);
                ar.Add (i);
                ArrayList ar2 = new ArrayList ();
                ar2.Add (objetsMemory [i - 1]);
                ar2.Add (i);
                cardNames.Add (ar);
                cardNames.Add (ar2);
            }
            cardNames.Shuffle (5);
        }

        /// <summary>
        /// Releasing a card's back face sends that card's MemoryCard to clickCard.
        /// </summary>
        void initCard (GameObject g) {
            GameObject back = g.transform.Find ("back").gameObject;
            SimpleUiButton btBack = SimpleUiButton.CreateComponent (back, back.transform.parent.GetComponent<MemoryCard>(), Selectable.Transition.ColorTint);
            btBack.onBtUp = clickCard;
        }

        /// <summary>
        /// Clicks are refused while locked or while two cards are face-up. kill is set at once, so
        /// further clicks wait until the flip's dekill. Clicking a card already face-up just
        /// unlocks.
        /// </summary>
        void clickCard (object _card) {
            if (kill || frontCards.Count >= 2) {
                return;
            }
            kill = true;
            MemoryCard card = (MemoryCard) _card;
            if (frontCards.IndexOf (card) != -1) {
                dekill ();
                return;
            }
            if (frontCards.Count < 2) {
                LeanTween.rotateLocal (card.gameObject, new Vector3 (0, 0, 0), 0.3f).setOnComplete (dekill);
                sfx("carte",0.6f,false);
                frontCards.Add (card);
                // On the second card, a mismatch keeps both in frontCards, which blocks clicks
                // until resetCards runs 1.2 s later. A match is marked and cleared by testCards,
                // and if every card is found the end narration plays and then gotoAccueil.
                if(frontCards.Count == 2){
                    if(!testCards()){
                        Invoke("resetCards",1.2f);
                    }else{
                        if(testAllGood()){
                             ClipSonArray.create (new List<string> (){"delay1","memory_end","delay1"}).finSon = gotoAccueil;
                        }
                    }
                }
                
            }

        }
        /// <summary>
        /// The check looks at every child of Cards and returns true only if all are marked found;
        /// with no children it returns true.
        /// </summary>
        bool testAllGood(){
           for(int j = 0 ; j < cards.childCount;j++){
               if(!cards.GetChild(j).GetComponent<MemoryCard>().founded){
                   return false;
               }

           }
           return true;
        }


        /// <summary>
        /// Face-up cards turn back to 180 over 0.3 s and the list is emptied. Unlocking at 0.4 s
        /// waits for the turn to finish.
        /// </summary>
        void resetCards(){
        
            for(int i = 0 ; i < frontCards.Count;i++){
                LeanTween.rotateLocal (frontCards[i].gameObject, new Vector3 (0, 180, 0), 0.3f);
            }
            sfx("carte",1.0f,false);
            frontCards = new List<MemoryCard> ();
            Invoke("dekill",0.4f);
        }



        /// <summary>
        /// The cards are compared by the MemoryCard name field, which initGame set from the object
        /// name, so the two cards of a pair match. Matched cards are marked found and frontCards is
        /// emptied so play can continue.
        /// </summary>
        bool testCards(){
            if(frontCards[0].name == frontCards[1].name){
                frontCards[0].founded = true;
                frontCards[1].founded = true;
                frontCards = new List<MemoryCard>();
                sfx("good3",1.0f,false);
                return true;

            }
            return false;
        
        }

        void dekill () {
            kill = false;
        }
    }

    /// <summary>
    /// The new keyword makes name hide Object.name, so Memory reads and writes this field, not the
    /// GameObject's name. founded is cleared in Start.
    /// </summary>
    public class MemoryCard : MonoBehaviour {
        public int index;
        new public string name;
        public bool founded;
        void Start () {
            founded = false;
        }
    }
