using UnityEngine;
using TMPro;

/// <summary>
/// Reads the food limit once, then disables itself; enabling it again applies the current field
/// text.
/// </summary>
public class GetTextInput : MonoBehaviour {
    public FoodSpawn fdSpwn;
    public GameObject scriptHolder;
    public GameObject field;
    public TMP_InputField getMaxFood;
    // Start is called before the first frame update
    void Start() {
        fdSpwn = scriptHolder.GetComponent<FoodSpawn>();
        getMaxFood = field.GetComponent<TMP_InputField>();
    }

    // Update is called once per frame
    void Update() {
        int x;
        // Text that is not a whole number leaves maxFood unchanged.
        if (int.TryParse(getMaxFood.text, out x))
            fdSpwn.maxFood = x;
        this.enabled = false;
    }
}
