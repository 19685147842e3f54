/*
 * Drives a hunting cell: each physics step it moves toward the closest child of the "HCells"
 * object and runs down two countdowns, and it is destroyed when either countdown reaches zero.
 * Each "HCell"-tagged object it touches is destroyed, and every second kill clones `cell` under
 * "CCells" and refills the starvation timer.
 */
using UnityEngine;

public class CarnCell : MonoBehaviour {

    private float speed = 0.25f;
    private int dividingPoint = 2;
    private int eatenPrey;
    private float lifetime = 35f;
    /// <summary>
    /// Starvation allowance in seconds: deathTime restarts from it only when the cell divides. With
    /// these values the cell must eat 2 prey within 12.5 s of spawning or of its last split, and
    /// lifetime ends it at 35 s in any case.
    /// </summary>
    private float time = 12.5f;
    private float deathTime;
    private Vector2 nearestPrey;
    private float nearestDist;

    public GameObject foodHolder;
    private GameObject HCells;
    private GameObject CCells;

    [SerializeField] public GameObject cell;

    private CircleCollider2D cc2d;
    private Rigidbody2D rb2d;

    void Start() {
        cc2d = GetComponent<CircleCollider2D>();
        rb2d = GetComponent<Rigidbody2D>();
        foodHolder = GameObject.Find("Food");
        CCells = GameObject.Find("CCells");
        HCells = GameObject.Find("HCells");
        deathTime = time;
    }

    private void FixedUpdate() {
        FindNearestPrey();
        CheckDeath();
    }

    private void FindNearestPrey() {
        // With no prey left, the cell stays where it is but still ages, because CheckDeath runs
        // anyway.
        if (HCells.transform.childCount == 0) return;
        nearestPrey = HCells.transform.GetChild(0).position;
        for (int i = 1; i < HCells.transform.childCount; i++) {
            nearestDist = Vector2.Distance(nearestPrey, transform.position);
            if (Vector2.Distance(HCells.transform.GetChild(i).position, transform.position) < nearestDist) nearestPrey = HCells.transform.GetChild(i).position;
        }
        transform.position = Vector2.MoveTowards(transform.position, nearestPrey, this.speed);
    }

    private void CheckDeath() {
        deathTime -= Time.deltaTime;
        lifetime -= Time.deltaTime;
        if (deathTime <= 0f || lifetime <= 0f) 
            Destroy(gameObject);
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if (collision.gameObject.CompareTag("HCell")) {
            Destroy(collision.gameObject);
            eatenPrey += 1;
            if (eatenPrey >= dividingPoint) {
                Instantiate(cell, transform.position, Quaternion.identity, CCells.transform);
                eatenPrey = 0;
                deathTime = time;
            }   
        }
    }
}
