/*
 * Spawns enemies in timed batches from a list of prefabs. Each public coroutine uses one fixed
 * index into enemies and calls Instantiate once per loop pass, then waits del seconds, so a caller
 * has to run it with StartCoroutine for anything to happen. Each spawn takes its x and z from this
 * spawner, its height from the prefab's own y and its rotation from the spawner. If qtd is zero or
 * negative, nothing is spawned.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class insta : MonoBehaviour
{
	/// <summary>
	/// Prefabs are picked by position: the coroutines below read indices 0 to 9, so a method whose
	/// index is missing from the array throws when it runs.
	/// </summary>
	public GameObject[] enemies;
	public int qtdAIDrone1;
	
	
	
	/// <summary>
	/// With qtd 3 and del 2, spawns happen at about 0, 2 and 4 seconds, and the coroutine ends at
	/// about 6, because it also waits after the last spawn.
	/// </summary>
	public IEnumerator addAIDrone1 (int qtd, float del){
		int i = 0;
		while (i < qtd){
			// The prefab's own y is kept so each enemy type keeps its own height above the ground,
			// whatever height the spawner is at.
			Instantiate(enemies[0], new Vector3(transform.position.x, enemies[0].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	/// <summary>
	/// Same loop as addAIDrone1, but uses index 1; each method after it moves up one index.
	/// </summary>
	public IEnumerator addAIDrone2 (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[1], new Vector3(transform.position.x, enemies[1].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAIDroneSpider (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[2], new Vector3(transform.position.x, enemies[2].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAIDroneSpider2 (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[3], new Vector3(transform.position.x, enemies[3].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAIEsp (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[4], new Vector3(transform.position.x, enemies[4].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAIEsp2 (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[5], new Vector3(transform.position.x, enemies[5].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAIPernas (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[6], new Vector3(transform.position.x, enemies[6].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAIPernas2 (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[7], new Vector3(transform.position.x, enemies[7].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAITank (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[8], new Vector3(transform.position.x, enemies[8].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
	public IEnumerator addAITank2 (int qtd, float del){
		int i = 0;
		while (i < qtd){
			Instantiate(enemies[9], new Vector3(transform.position.x, enemies[9].transform.position.y, transform.position.z), transform.rotation);
			yield return new WaitForSeconds(del);
			i++;
		}

	}
	
}
