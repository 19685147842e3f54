/*
 * On its first enabled frame, destroys every child of the "Food", "CCells" and "HCells" holders,
 * then disables itself.
 */
using UnityEngine;

public class ClearScript : MonoBehaviour {
    public GameObject food;
    public GameObject CCells;
    public GameObject HCells;
    void Start() {
        food = GameObject.Find("Food");
        CCells = GameObject.Find("CCells");
        HCells = GameObject.Find("HCells");
    }

    void Update() {
        DestroyChildren(food);
        DestroyChildren(CCells);
        DestroyChildren(HCells);
        this.enabled = false;
    }

    void DestroyChildren(GameObject Obj) {
        // Destroy takes effect after the frame, so childCount holds steady through this loop.
        for (int i = 0; i < Obj.transform.childCount; i++) {
            Destroy(Obj.transform.GetChild(i).gameObject);
        }
    }
}
