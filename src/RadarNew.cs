/*
 * Draws an immediate-mode GUI minimap: a background, the player and field-of-view blips at its
 * centre, and blips for animals, sleeping places, the mate, water, home and carrion. Each blip is
 * placed by its distance and bearing from the player. Scene lookups by tag run only while
 * searchFlag is set, for about a second after setSearchFlag; otherwise OnGUI redraws the cached
 * arrays. Other scripts call setSearchFlag after spawning or showing objects so that new ones are
 * found. pause and resume hide and restore the radar by moving its origin.
 */
using UnityEngine;

public class RadarNew : MonoBehaviour {

    string tagFilter1= "Type1Animal";
    string tagFilter2 = "Type2Animal";
    string tagFilter3 = "Type3Animal";
    string tagFilter4 = "Eatable";
    string tagFilter5 = "SleepingPlace";
    string tagFilter6 = "Mate";
    string tagFilter7 = "DeadAnimal";

    public Texture blipPlayer;
    public Texture blipFOV;

    public Texture blipLion;
    public Texture blipLioness;
    public Texture blipBear;
    public Texture blipBuffalo;
    public Texture blipZebra;
    public Texture blipElephant;
    public Texture blipRhino;

    public Texture blipFox;
    public Texture blipCat;
    public Texture blipSnake;
    public Texture blipDeer;
    public Texture blipWolf;
    public Texture blipHare;
    public Texture blipRat;
    public Texture blipStag;
    public Texture blipSheep;
    public Texture blipGoat;

    public Texture blipCompsognathus;
    public Texture blipDiplodocus;
    public Texture blipParasaurolophus;
    public Texture blipStegosaurus;
    public Texture blipVelociraptor;
    public Texture blipSabertooth;

    public Texture blipSleepingArea;
    public Texture blipMate;
    public Texture blipHome;
    public Texture blipWater;
    public Texture blipCarrion;

    public Texture radarBG;

    public Transform centerObject;

    /// <summary>
    /// Multiplies blip offsets in drawBlip; it is not set in this class.
    /// </summary>
    public float radarZoom;

    string removeString;
    int index;

    float radarXAdjustRatio, radarYAdjustRatio, radarX, radarY, radarUpdatedX, radarUpdatedY;
    int originalBGLength, originalBGHeight;
    float radarBGSize, radarBlipPos, radarBlipSize, radarUpdatedBlipSize;
	float playerBlipPos,playerBlipSize, playerUpdatedBlipSize;
    float playerFOVBlipPosX, playerFOVBlipPosY, playerFOVBlipSize;
    /// <summary>
    /// Objects farther than this world distance from the player get no blip.
    /// </summary>
    public float radarMaxDistance;

    GameObject[] type1Animals, type2Animals, type3Animals, sleepingPlaces, waterPlanes, carrions;
    GameObject mate, home;

    /// <summary>
    /// While true, the Draw methods re-query the scene; otherwise they reuse the arrays from the
    /// last query.
    /// </summary>
    bool searchFlag;

    void Start()
    {
        centerObject = GameObject.FindWithTag("Player").transform;
        removeString = "(Clone)";
        radarXAdjustRatio = 0.95f;
        radarYAdjustRatio = 5.6f;

        radarBGSize = 3f;
        radarBlipSize = 35f;
		playerBlipSize = 10f;

        originalBGLength = 180;
        originalBGHeight =183;

        playerBlipPos = 2.3f;
        radarBlipPos = 2.2f;
        playerFOVBlipPosX = 3f;
        playerFOVBlipPosY = 35f;
        playerFOVBlipSize = 20f;

        // Layout scales with the screen. For 1000x600: radarX = 1000 - 1000/0.95 ≈ -52.6, radarY =
        // 600/5.6 ≈ 107.1, radarUpdatedX ≈ 333.3, radarUpdatedY = 200, blip size 1000/35 ≈ 28.6,
        // and player blip 1000/25 = 40.
        radarX = Screen.width - Screen.width/radarXAdjustRatio;
        radarY = Screen.height /radarYAdjustRatio;
        radarUpdatedX =  Screen.width/radarBGSize;
        radarUpdatedY =  Screen.height/radarBGSize;
        radarUpdatedBlipSize = Screen.width/radarBlipSize;

        playerUpdatedBlipSize = Screen.width/(radarBlipSize-playerBlipSize);


        // Raised at start because the draw loops read the cached arrays on every pass, and those
        // arrays are null until a first search fills them.
        setSearchFlag ();
    }

    void OnGUI()
    {
        // The background is sized to a third of each screen dimension with its aspect kept. OnGUI
        // can run several times per frame, so all of this repeats for each GUI event.
        GUI.DrawTexture(new Rect(radarX, radarY, Screen.width / radarBGSize, Screen.height / radarBGSize), radarBG,ScaleMode.ScaleToFit);
        drawBlip(centerObject.gameObject, blipPlayer);
        drawBlip(centerObject.gameObject, blipFOV);

        DrawBlipsForType1(tagFilter1);
        DrawBlipsForType2(tagFilter2);
        DrawBlipsForType3(tagFilter3);
        DrawBlipSleepingArea(tagFilter5);
        DrawBlipMate(tagFilter6);
        DrawBlipWaterArea();
        DrawBlipHome();
        DrawBlipsForCarrion(tagFilter7);
	}

	/// <summary>
	/// Opens a one-second window in which each OnGUI pass searches by tag. Each call schedules its
	/// own reset.
	/// </summary>
	public void setSearchFlag()
	{
		searchFlag = true;
		Invoke ("resetSearchFlag", 1f);
	}

	private void resetSearchFlag()
	{
		searchFlag = false;
	}


    /// <summary>
    /// While searching, refreshes the Type1Animal array and strips the "(Clone)" suffix Unity
    /// appends to instantiated names, so the exact-name checks below match. Only Lion, Bear,
    /// Elephant, Rhino and Velociraptor get blips; other names under this tag are skipped.
    /// </summary>
    void DrawBlipsForType1(string tagName)
    {
		if (searchFlag) {
			type1Animals = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < type1Animals.Length; i++) {
				index = type1Animals [i].name.IndexOf (removeString);
				type1Animals [i].name = (index < 0) ? type1Animals [i].name : type1Animals [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < type1Animals.Length; i++)
        {
            if (type1Animals[i].name.Equals("Lion"))
            {
                drawBlip(type1Animals[i], blipLion);
            }
            else if (type1Animals[i].name.Equals("Bear"))
            {
                drawBlip(type1Animals[i], blipBear);
            }
            else if (type1Animals[i].name.Equals("Elephant"))
            {
                drawBlip(type1Animals[i], blipElephant);
            }
            else if (type1Animals[i].name.Equals("Rhino"))
            {
                drawBlip(type1Animals[i], blipRhino);
            }
            else if (type1Animals[i].name.Equals("Velociraptor"))
            {
                drawBlip(type1Animals[i], blipVelociraptor);
            }
        }
    }

    /// <summary>
    /// Same pattern for Type2Animal: Fox, Wolf and Buffalo.
    /// </summary>
    void DrawBlipsForType2(string tagName)
    {
		if (searchFlag) {
			type2Animals = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < type2Animals.Length; i++) {
				index = type2Animals [i].name.IndexOf (removeString);
				type2Animals [i].name = (index < 0) ? type2Animals [i].name : type2Animals [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < type2Animals.Length; i++)
        {
            if (type2Animals[i].name.Equals("Fox"))
            {
                drawBlip(type2Animals[i], blipFox);
            }
            else if (type2Animals[i].name.Equals("Wolf"))
            {
                drawBlip(type2Animals[i], blipWolf);
            }
            else if (type2Animals[i].name.Equals("Buffalo"))
            {
                drawBlip(type2Animals[i], blipBuffalo);
            }
        }
    }

    /// <summary>
    /// Same pattern for Type3Animal: Stag, Sheep, Hare, Deer and Goat.
    /// </summary>
    void DrawBlipsForType3(string tagName)
    {
		if (searchFlag) {
			type3Animals = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < type3Animals.Length; i++) {
				index = type3Animals [i].name.IndexOf (removeString);
				type3Animals [i].name = (index < 0) ? type3Animals [i].name : type3Animals [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < type3Animals.Length; i++)
        {
            if (type3Animals[i].name.Equals("Stag"))
            {
                drawBlip(type3Animals[i], blipStag);
            }
            else if (type3Animals[i].name.Equals("Sheep"))
            {
                drawBlip(type3Animals[i], blipSheep);
            }
            else if (type3Animals[i].name.Equals("Hare"))
            {
                drawBlip(type3Animals[i], blipHare);
            }
            else if (type3Animals[i].name.Equals("Deer"))
            {
                drawBlip(type3Animals[i], blipDeer);
            }
            else if (type3Animals[i].name.Equals("Goat"))
            {
                drawBlip(type3Animals[i], blipGoat);
            }
        }
    }
    
    void DrawBlipSleepingArea(string tagName)
    {
		if (searchFlag) {
			sleepingPlaces = GameObject.FindGameObjectsWithTag (tagName);
		}

		for (int i = 0; i < sleepingPlaces.Length; i++) {
			drawBlip (sleepingPlaces [i], blipSleepingArea);
		}
    }

    /// <summary>
    /// When no active Mate-tagged object is found, this returns early and leaves mate null. The
    /// null check covers the passes between searches.
    /// </summary>
    void DrawBlipMate(string tagName)
    {        
		if (searchFlag) {
			mate = GameObject.FindWithTag (tagName);

			if (!mate) {
				return;
			}
		}

		if (mate != null) {
			drawBlip (mate, blipMate);
		}
    }

    /// <summary>
    /// Water planes are found by the WaterPlaneMesh tag rather than a filter field.
    /// </summary>
    void DrawBlipWaterArea()
    {
		if (searchFlag) {
			waterPlanes = GameObject.FindGameObjectsWithTag ("WaterPlaneMesh");
		}

		for (int i = 0; i < waterPlanes.Length; i++) {
			drawBlip (waterPlanes [i], blipWater);
		}
    }
    
    void DrawBlipsForCarrion(string tagName)
    {
		if (searchFlag) {
			carrions = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < carrions.Length; i++) {
				index = carrions [i].name.IndexOf (removeString);
				carrions [i].name = (index < 0) ? carrions [i].name : carrions [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < carrions.Length; i++)
        {
			// Skips carrion destroyed since the last search, which Unity's object bool conversion
			// reports as false.
			if (carrions [i]) {
				drawBlip (carrions [i], blipCarrion);
			}
        }
    }

    void DrawBlipHome()
    {
        if (searchFlag)
        {
            home = GameObject.FindWithTag("Home");
        }
        drawBlip(home, blipHome);
    }

    /// <summary>
    /// Converts the world offset from the player into a screen offset from the radar anchor,
    /// turning it by the player's yaw.
    /// </summary>
    void drawBlip (GameObject go, Texture aTexture) 
	{
        Vector3 playerPosition = centerObject.position;
		Vector3 tempPosition = go.transform.position;
		
		float distance = Vector3.Distance(playerPosition, tempPosition);


		// calc angle
		float yDif =  playerPosition.x - tempPosition.x;
		float xDif = playerPosition.z - tempPosition.z;

        // Worked cases at yaw 0: a target d units north (+z) gives atan2(0, -d) = 180, then -90,
        // so newX = 0 and newY = -d, which draws above the centre. A target east (+x) gives -90 -
        // 270 = -360, so newX = d, which draws to the right.
        float angle = Mathf.Atan2(yDif, xDif)*Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;

        float tmpAngleRad = angle * Mathf.Deg2Rad;
		float tmpCos = Mathf.Cos(tmpAngleRad);
		float tmpSin = Mathf.Sin(tmpAngleRad);

        float newXPos = distance * tmpCos;
        float newYPos = distance * tmpSin;

        // Scales to the screen. With radarZoom 1 and a 600-pixel-high screen, 200/183 ≈ 1.09, so a
        // target 10 units away sits about 10.9 pixels from the centre.
        newXPos = newXPos * radarZoom*(radarUpdatedY / originalBGHeight);
        newYPos = newYPos * radarZoom*(radarUpdatedY / originalBGHeight);

        if (distance <= radarMaxDistance)
        {
            // Blip style is chosen by texture name with separate ifs, so one texture can match
            // several tests and be drawn more than once. Names containing Player use the player
            // offset and size.
            if (aTexture.name.Contains("Player"))
            {
				GUI.DrawTexture(new Rect( radarX + radarUpdatedX/playerBlipPos + newXPos, radarY + radarUpdatedY/playerBlipPos + newYPos, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
            }

            if (aTexture.name.Equals("sleep"))//sleeping
            {
				GUI.DrawTexture(new Rect(radarX + radarUpdatedX/radarBlipPos + newXPos, radarY + radarUpdatedY/radarBlipPos + newYPos, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
            }

            if (aTexture.name.Equals("mate")) //Mate blip
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + newXPos, radarY + radarUpdatedY / radarBlipPos + newYPos, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
   
            }
            // Every other texture whose name lacks radar, sleep or mate is drawn at the standard
            // blip size.
            if(!(aTexture.name.Contains("radar")) && (!(aTexture.name.Equals("sleep")) && !(aTexture.name.Equals("mate"))))
            {
				GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + newXPos, radarY + radarUpdatedY / radarBlipPos + newYPos, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
            }

            // Textures named with arrow get an extra draw at the FOV offset, sized Screen.width /
            // (20 - 10), a tenth of the screen width.
            if (aTexture.name.Contains("arrow"))
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / playerFOVBlipPosX + newXPos, radarY + radarUpdatedY / playerFOVBlipPosY + newYPos, Screen.width / (playerFOVBlipSize - playerBlipSize), Screen.width / (playerFOVBlipSize - playerBlipSize)), aTexture);
            }
        }    
    }

    /// <summary>
    /// Moves the origin far off-screen so every blip falls outside the view; resume recomputes the
    /// values set in Start.
    /// </summary>
    public void pause()
    {
        radarX = -1220f;
        radarY = -1220f;
   }

    public void resume()
    {
         radarX = Screen.width - Screen.width/radarXAdjustRatio;
         radarY = Screen.height /radarYAdjustRatio;
   }
}
