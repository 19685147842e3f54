/*
 * Drives a grazing cell: each physics step it moves toward the closest child of "Food" and runs
 * down two countdowns, and it is destroyed when either countdown reaches zero. Each "Food"-tagged
 * object it touches is destroyed, and every fifth one clones `cell` under "HCells" and refills the
 * starvation timer.
 */
using UnityEngine;

public class HerbCell : MonoBehaviour {

    private float speed = 0.3f;
    private int dividingPoint = 5;
    private int eatenFood;
    private float lifetime = 20f;
    /// <summary>
    /// Starvation allowance: deathTime restarts from 10 s only when the cell divides. The cell must
    /// eat 5 food within 10 s of spawning or of its last split, and lifetime ends it at 20 s in any
    /// case.
    /// </summary>
    private float time = 10f;
    private float deathTime;
    private Vector2 nearestFood;
    private float nearestDist;

    public GameObject foodHolder;
    private GameObject HCells;

    [SerializeField] public GameObject cell;

    private CircleCollider2D cc2d;
    private Rigidbody2D rb2d;

    void Start() {
        cc2d = GetComponent<CircleCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        foodHolder = GameObject.Find("Food");
        HCells = GameObject.Find("HCells");
        deathTime = time;
    }

    private void FixedUpdate() {
        FindNearestFood();
        CheckDeath();
        Debug.Log(lifetime);
    }

    private void FindNearestFood() {
        if (foodHolder.transform.childCount == 0) return;
        nearestFood = foodHolder.transform.GetChild(0).position;
        for (int i = 1; i < foodHolder.transform.childCount; i++) {
            nearestDist = Vector2.Distance(nearestFood, transform.position);
            if (Vector2.Distance(foodHolder.transform.GetChild(i).position, transform.position) < nearestDist) nearestFood = foodHolder.transform.GetChild(i).position;
        }
        // MoveTowards caps each step at 0.3 units and never overshoots the target.
        transform.position = Vector2.MoveTowards(transform.position, nearestFood, this.speed);
    }

    private void CheckDeath() {
        deathTime -= Time.deltaTime;
        lifetime -= Time.deltaTime;
        if (deathTime <= 0f || lifetime <= 0f) 
            Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("Food")) {
            Destroy(collision.gameObject);
            eatenFood += 1;
            if (eatenFood >= dividingPoint) {
                Instantiate(cell, transform.position, Quaternion.identity, HCells.transform);
                eatenFood = 0;
                deathTime = time;
            }   
        }
    }
}
