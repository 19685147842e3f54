using UnityEngine;

/// <summary>
/// Places one hunter per enable at the clicked point, then disables itself until enabled again.
/// </summary>
public class RedCellSpawn : MonoBehaviour {
    [SerializeField] public GameObject cell;

    public GameObject CCells;

       // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Vector2 objPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Parenting under CCells is what makes the counter include this cell.
            Instantiate(cell, objPos, Quaternion.identity, CCells.transform);
            this.enabled = false;
        }
    }
}
