using UnityEngine;

/// <summary>
/// Adds one food every 0.001 seconds, so in practice one per frame, until the "Food" holder has
/// maxFood children.
/// </summary>
public class FoodSpawn : MonoBehaviour {

    [SerializeField] public GameObject food;
    public int maxFood = 500;

    private GameObject foodHolder;
    private float time = 0.001f;
    private float spawnTimer;

    // Start is called before the first frame update
    void Start() {
        foodHolder = GameObject.Find("Food");
        spawnTimer = time;
    }

    // Update is called once per frame
    void Update() {
        spawnTimer -= Time.deltaTime;
        // Below the cap the timer keeps counting down, so spawning resumes at once when food is
        // eaten.
        if (spawnTimer <= 0 && foodHolder.transform.childCount < maxFood) {
            Spawn();
            spawnTimer = time;
            Debug.Log(foodHolder.transform.childCount);
        }
    }
    // Spawn food at random x, y coordinates
    void Spawn() {
        // Spawn area is 120 by 70 world units centred on the origin.
        float x = Random.Range(-60f, 60f);
        float y = Random.Range(-35f, 35f);
        Instantiate(food, new Vector2(x, y), Quaternion.identity, foodHolder.transform);
    }
}
