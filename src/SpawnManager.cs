/*
 * Schedules delayed respawns. Callers hand in an animal or power-up record, a copy joins a FIFO
 * queue, and 60 seconds later one Invoke dequeues and instantiates the oldest entry. Because every
 * entry waits the same interval, the checks pop entries in the order they were saved. Spawned
 * animals are parented under the AnimalSetup object, and the radar is told to search again. It
 * also finds the Burrow nearest a given transform.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SpawnManager : MonoBehaviour {

    public GameObject lion;
    public GameObject bear;
    public GameObject zebra;
    public GameObject buffalo;
    public GameObject fox;
    public GameObject wolf;
    public GameObject deer;
    public GameObject hare;
    public GameObject rhino;
    public GameObject elephant;
    public GameObject stag;
    public GameObject sheep;
    public GameObject goat;
    
    /// <summary>
    /// Pending animal respawns, oldest first; filled by saveAnimalTransform and drained by
    /// animalSpawnCheck.
    /// </summary>
    Queue<PreyBO> animalSpawnPool;
    float animalSpawnInterval;
    float animalSpawnTimeStamp;
    
    public GameObject attackBuffItem;
    public GameObject stealthItem;

    Queue<PowerUpBO> powerUpSpawnPool;
    float powerUpSpawnInterval;
    float powerUpSpawnTimeStamp;
    
    private PowerUpBO powerUpTempObject;

    void Start()
    {
        animalSpawnPool = new Queue<PreyBO>();
        animalSpawnTimeStamp = Time.time;
        animalSpawnInterval = 60f;

        powerUpSpawnPool = new Queue<PowerUpBO>();
        powerUpTempObject = new PowerUpBO();
        powerUpSpawnTimeStamp = Time.time;
        powerUpSpawnInterval = 60f;
    }

    void animalSpawnCheck()
    {
        if (animalSpawnPool.Count != 0)
        {
            spawnAnimal(animalSpawnPool.Dequeue());
        }
    }

    /// <summary>
    /// Copies the fields into a new PreyBO before queueing. Two saves at t = 0 and t = 10 respawn
    /// at 60 and 70.
    /// </summary>
    public void saveAnimalTransform(PreyBO animal)
    {
        PreyBO tempObj = new PreyBO();
        tempObj.animalID = animal.animalID;
        tempObj.animalPosition = animal.animalPosition;
        tempObj.animalRotation = animal.animalRotation;
        animalSpawnPool.Enqueue(tempObj);
        Invoke("animalSpawnCheck", animalSpawnInterval);
    }

    void spawnAnimal(PreyBO animal)
    {
		// Raises the radar's search flag so the new animal gets a blip.
		GameObject.FindWithTag ("radar").GetComponent<RadarNew>().setSearchFlag();
			
        // An ID with no branch leaves an empty object in the scene, parented under AnimalSetup.
        GameObject tempAnimal;

        // IDs map to the prefab fields; 1, 6, 8 and other unlisted IDs fall to the last branch.
        if (animal.animalID == 0) 
		{
			tempAnimal =  (GameObject) Instantiate(lion, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 2) 
		{
			tempAnimal =  (GameObject) Instantiate(bear, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 3) 
		{
			tempAnimal =  (GameObject) Instantiate(zebra, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 4) 
		{
			tempAnimal =  (GameObject) Instantiate(buffalo, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 5) 
		{
			tempAnimal =  (GameObject) Instantiate(fox, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 7) 
		{
			tempAnimal =  (GameObject) Instantiate(deer, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 9) 
		{
			tempAnimal =  (GameObject) Instantiate(wolf, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 10) 
		{
			tempAnimal =  (GameObject) Instantiate(hare, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 11) 
		{
			tempAnimal =  (GameObject) Instantiate(rhino, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 12) 
		{
			tempAnimal =  (GameObject) Instantiate(elephant, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 13) 
		{
			tempAnimal =  (GameObject) Instantiate(stag, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 15) 
		{
			tempAnimal =  (GameObject) Instantiate(sheep, animal.animalPosition, animal.animalRotation);
		}
		else if (animal.animalID == 14) 
		{
			tempAnimal =  (GameObject) Instantiate(goat, animal.animalPosition, animal.animalRotation);
		}
		else
		{
			tempAnimal = new GameObject();
		}

		tempAnimal.transform.parent = GameObject.FindWithTag ("AnimalSetup").transform;
    }

    /// <summary>
    /// Finds the Burrow nearest spawnTransform. It starts from the first in the list and skips
    /// later ones whose name equals the spawn object's name. At least one Burrow must exist for
    /// burrowList[0]. choice is a random 0 or 1, because the int Range excludes its maximum.
    /// </summary>
    public void spawnHareOrRatonClosestBurrow(Transform spawnTransform)
    {
        GameObject[] burrowList =  GameObject.FindGameObjectsWithTag("Burrow");
        float shortestDistance = Vector3.Distance(burrowList[0].transform.position, spawnTransform.position);
        float nextDistance; 
        int shortestIndex = 0;
        for (int i = 1; i < burrowList.Length; i++)
        {
            nextDistance = Vector3.Distance(burrowList[i].transform.position, spawnTransform.position);
            if (nextDistance < shortestDistance && burrowList[i].gameObject.name != spawnTransform.gameObject.name)
            {
                shortestDistance = nextDistance;
                shortestIndex = i;
            }
        }

        GameObject burrow = burrowList[shortestIndex];

        int choice = UnityEngine.Random.Range(0, 2);
    }

    void PowerUpSpawnCheck()
    {
        if (powerUpSpawnPool.Count != 0)
        {
            spawnPowerUp(powerUpSpawnPool.Dequeue());
        }
    }

    public void savePowerUpTransform(PowerUpBO power)
    {
        // A new PowerUpBO is made on each call, so queued entries stay distinct even though the
        // field is reused.
        powerUpTempObject = new PowerUpBO();
        powerUpTempObject.powerUpID = power.powerUpID;
        powerUpTempObject.powerUpPosition = power.powerUpPosition;
        powerUpTempObject.powerUpRotation = power.powerUpRotation;
        powerUpSpawnPool.Enqueue(powerUpTempObject);
        Invoke("PowerUpSpawnCheck", powerUpSpawnInterval);
    }

    void spawnPowerUp(PowerUpBO power)
    {
        // ID 0 spawns the attack buff and 1 the stealth item; any other ID spawns nothing.
        if (power.powerUpID == 0) 
		{
            Instantiate(attackBuffItem, power.powerUpPosition, power.powerUpRotation);
        }
		else if (power.powerUpID == 1) 
		{
            Instantiate(stealthItem, power.powerUpPosition, power.powerUpRotation);
        }
    }
}
