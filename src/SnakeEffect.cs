using UnityEngine;

public class SnakeEffect : MonoBehaviour
{
    
    public float timeBtwSpawns;
    public float startTimeBtwSpawns;

    public GameObject snakeEffect;
    public Vector2 spawnSnakeEffect;



    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Leaves a trail object every startTimeBtwSpawns seconds at the current position.
        if(timeBtwSpawns <= 0)
        {
            Instantiate(snakeEffect, transform.position, Quaternion.identity);
            timeBtwSpawns = startTimeBtwSpawns;
        }
        else
        {
            timeBtwSpawns -= Time.deltaTime;
        }
    }

    
}
