/*
 * Spawns a random prefab from obj at this object's position, then schedules itself again after a
 * random delay between spawnMin and spawnMax seconds.
 */
using UnityEngine;

public class SpawnScript : MonoBehaviour
{
    public GameObject[] obj;
    public float spawnMin=1.0f;
    public float spawnMax=2.0f;
    

    // Use this for initialization
    void Start()
    {
		Spawn ();
    }
    
	void Spawn()
	{
        // The integer Random.Range excludes its upper bound, so any index of obj can be picked.
        Instantiate(obj[UnityEngine.Random.Range(0, obj.GetLength(0))], transform.position, Quaternion.identity);
        Invoke( "Spawn", Random.Range( this.spawnMin, this.spawnMax ) );
	}
}
