using UnityEngine;

/// <summary>
/// Places one plant-eater per enable at the clicked point, then disables itself until enabled
/// again.
/// </summary>
public class GreenCellSpawn : MonoBehaviour {
    [SerializeField] public GameObject cell;

    public GameObject HCells;

    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Vector2 objPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Parenting under HCells is what makes hunters and the counter find the cell.
            Instantiate(cell, objPos, Quaternion.identity, HCells.transform);
            this.enabled = false;
        }
    }
}
