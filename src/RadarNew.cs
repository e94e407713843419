using UnityEngine;

/// <summary>
/// Draws the minimap with OnGUI. Tagged objects are searched only while searchFlag is set, and
/// those results are reused between searches.
/// </summary>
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

    public float radarZoom;

    string removeString;
    int index;

    float radarXAdjustRatio, radarYAdjustRatio, radarX, radarY, radarUpdatedX, radarUpdatedY;
    int originalBGLength, originalBGHeight;
    float radarBGSize, radarBlipPos, radarBlipSize, radarUpdatedBlipSize;
	float playerBlipPos,playerBlipSize, playerUpdatedBlipSize;
    float playerFOVBlipPosX, playerFOVBlipPosY, playerFOVBlipSize;
    public float radarMaxDistance;

    GameObject[] gos1, gos2, gos3, gos4, gos6, gos7;
    GameObject gos5, gos8;

    /// <summary>
    /// Raised for one second so each OnGUI pass in that window rescans for tags; call setSearchFlag
    /// after spawning or destroying anything shown on the map.
    /// </summary>
    bool searchFlag;

    void Start()
    {
        centerObject = GameObject.FindWithTag("Player").transform;
        // Instantiated objects get "(Clone)" added to their names, which has to be removed before
        // the name checks match.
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

        // Dividing by 0.95 makes this slightly negative: on a 1000 px screen it is 1000 - 1052.6,
        // about -52.6.
        radarX = Screen.width - Screen.width/radarXAdjustRatio;
        radarY = Screen.height /radarYAdjustRatio;
        radarUpdatedX =  Screen.width/radarBGSize;
        radarUpdatedY =  Screen.height/radarBGSize;
        // On a 1050 px wide screen, regular blips are 1050/35 = 30 px and the player blip is
        // 1050/25 = 42 px.
        radarUpdatedBlipSize = Screen.width/radarBlipSize;

        playerUpdatedBlipSize = Screen.width/(radarBlipSize-playerBlipSize);


        // Fills the cached arrays before the first OnGUI, which would otherwise loop over null
        // arrays.
        setSearchFlag ();
    }

    void OnGUI()
    {
        // Drawing order sets layering: the background goes first, and each later blip is drawn
        // over the earlier ones.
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
	/// Calling again before the second passes keeps the earlier Invoke, so the flag clears one
	/// second after the first call.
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


    void DrawBlipsForType1(string tagName)
    {
		if (searchFlag) {
			gos1 = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < gos1.Length; i++) {
				index = gos1 [i].name.IndexOf (removeString);
				gos1 [i].name = (index < 0) ? gos1 [i].name : gos1 [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < gos1.Length; i++)
        {
            // Only these names get a marker; other animals with this tag are not drawn.
            if (gos1[i].name.Equals("Lion"))
            {
                drawBlip(gos1[i], blipLion);
            }
            else if (gos1[i].name.Equals("Bear"))
            {
                drawBlip(gos1[i], blipBear);
            }
            else if (gos1[i].name.Equals("Elephant"))
            {
                drawBlip(gos1[i], blipElephant);
            }
            else if (gos1[i].name.Equals("Rhino"))
            {
                drawBlip(gos1[i], blipRhino);
            }
            else if (gos1[i].name.Equals("Velociraptor"))
            {
                drawBlip(gos1[i], blipVelociraptor);
            }
        }
    }

    void DrawBlipsForType2(string tagName)
    {
		if (searchFlag) {
			gos2 = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < gos2.Length; i++) {
				index = gos2 [i].name.IndexOf (removeString);
				gos2 [i].name = (index < 0) ? gos2 [i].name : gos2 [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < gos2.Length; i++)
        {
            if (gos2[i].name.Equals("Fox"))
            {
                drawBlip(gos2[i], blipFox);
            }
            else if (gos2[i].name.Equals("Wolf"))
            {
                drawBlip(gos2[i], blipWolf);
            }
            else if (gos2[i].name.Equals("Buffalo"))
            {
                drawBlip(gos2[i], blipBuffalo);
            }
        }
    }

    void DrawBlipsForType3(string tagName)
    {
		if (searchFlag) {
			gos3 = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < gos3.Length; i++) {
				index = gos3 [i].name.IndexOf (removeString);
				gos3 [i].name = (index < 0) ? gos3 [i].name : gos3 [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < gos3.Length; i++)
        {
            if (gos3[i].name.Equals("Stag"))
            {
                drawBlip(gos3[i], blipStag);
            }
            else if (gos3[i].name.Equals("Sheep"))
            {
                drawBlip(gos3[i], blipSheep);
            }
            else if (gos3[i].name.Equals("Hare"))
            {
                drawBlip(gos3[i], blipHare);
            }
            else if (gos3[i].name.Equals("Deer"))
            {
                drawBlip(gos3[i], blipDeer);
            }
            else if (gos3[i].name.Equals("Goat"))
            {
                drawBlip(gos3[i], blipGoat);
            }
        }
    }
    
    void DrawBlipSleepingArea(string tagName)
    {
		if (searchFlag) {
			gos4 = GameObject.FindGameObjectsWithTag (tagName);
		}

		for (int i = 0; i < gos4.Length; i++) {
			drawBlip (gos4 [i], blipSleepingArea);
		}
    }

    void DrawBlipMate(string tagName)
    {        
		if (searchFlag) {
			gos5 = GameObject.FindWithTag (tagName);

			// If no mate is found, the mate from the previous scan is still drawn until the next
			// scan.
			if (!gos5) {
				return;
			}
		}

		if (gos5 != null) {
			drawBlip (gos5, blipMate);
		}
    }

    void DrawBlipWaterArea()
    {
		if (searchFlag) {
			gos6 = GameObject.FindGameObjectsWithTag ("WaterPlaneMesh");
		}

		for (int i = 0; i < gos6.Length; i++) {
			drawBlip (gos6 [i], blipWater);
		}
    }
    
    void DrawBlipsForCarrion(string tagName)
    {
		if (searchFlag) {
			gos7 = GameObject.FindGameObjectsWithTag (tagName);

			for (int i = 0; i < gos7.Length; i++) {
				index = gos7 [i].name.IndexOf (removeString);
				gos7 [i].name = (index < 0) ? gos7 [i].name : gos7 [i].name.Remove (index, removeString.Length);
			}
		}

        for (int i = 0; i < gos7.Length; i++)
        {
			// Carrion can be destroyed between scans; Unity's overloaded bool check skips
			// destroyed objects.
			if (gos7 [i]) {
				drawBlip (gos7 [i], blipCarrion);
			}
        }
    }

    void DrawBlipHome()
    {
        if (searchFlag)
        {
            gos8 = GameObject.FindWithTag("Home");
        }
        drawBlip(gos8, blipHome);
    }

    /// <summary>
    /// Turns the world offset from the player into radar space, rotated by the player's yaw so the
    /// map turns with the player.
    /// </summary>
    void drawBlip (GameObject go, Texture aTexture) 
	{
        Vector3 playerPosition = centerObject.position;
		Vector3 tempPosition = go.transform.position;
		
		float distance = Vector3.Distance(playerPosition, tempPosition);


		// calc angle
		float yDif =  playerPosition.x - tempPosition.x;
		float xDif = playerPosition.z - tempPosition.z;

        float angle = Mathf.Atan2(yDif, xDif)*Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;

        float tmpAngleRad = angle * Mathf.Deg2Rad;
		float tmpCos = Mathf.Cos(tmpAngleRad);
		float tmpSin = Mathf.Sin(tmpAngleRad);

        float newXPos = distance * tmpCos;
        float newYPos = distance * tmpSin;

        // Scaling uses the screen-derived radar height divided by the 183 px source height, so
        // blips keep their place at any resolution.
        newXPos = newXPos * radarZoom*(radarUpdatedY / originalBGHeight);
        newYPos = newYPos * radarZoom*(radarUpdatedY / originalBGHeight);

        // Objects beyond radarMaxDistance are skipped completely instead of being clamped to the
        // edge.
        if (distance <= radarMaxDistance)
        {
            if (aTexture.name.Contains("Player"))
            {
				GUI.DrawTexture(new Rect( radarX + radarUpdatedX/playerBlipPos + newXPos, radarY + radarUpdatedY/playerBlipPos + newYPos, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
            }

            // These branches match texture asset names, so renaming a texture changes how it is
            // drawn.
            if (aTexture.name.Equals("sleep"))//sleeping
            {
				GUI.DrawTexture(new Rect(radarX + radarUpdatedX/radarBlipPos + newXPos, radarY + radarUpdatedY/radarBlipPos + newYPos, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
            }

            if (aTexture.name.Equals("mate")) //Mate blip
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + newXPos, radarY + radarUpdatedY / radarBlipPos + newYPos, playerUpdatedBlipSize, playerUpdatedBlipSize), aTexture);
   
            }
            if(!(aTexture.name.Contains("radar")) && (!(aTexture.name.Equals("sleep")) && !(aTexture.name.Equals("mate"))))
            {
				GUI.DrawTexture(new Rect(radarX + radarUpdatedX / radarBlipPos + newXPos, radarY + radarUpdatedY / radarBlipPos + newYPos, radarUpdatedBlipSize, radarUpdatedBlipSize), aTexture);
            }

            if (aTexture.name.Contains("arrow"))
            {
                GUI.DrawTexture(new Rect(radarX + radarUpdatedX / playerFOVBlipPosX + newXPos, radarY + radarUpdatedY / playerFOVBlipPosY + newYPos, Screen.width / (playerFOVBlipSize - playerBlipSize), Screen.width / (playerFOVBlipSize - playerBlipSize)), aTexture);
            }
        }    
    }

    public void pause()
    {
        // Moves the radar far off screen rather than turning it off; resume recomputes the
        // original position.
        radarX = -1220f;
        radarY = -1220f;
   }

    public void resume()
    {
         radarX = Screen.width - Screen.width/radarXAdjustRatio;
         radarY = Screen.height /radarYAdjustRatio;
   }
}
