using UnityEngine;
using TMPro;

/// <summary>
/// Reads the food limit once, then disables itself; enabling it again applies the current field
/// text.
/// </summary>
public class GetTextInput : MonoBehaviour {
    public FoodSpawn foodSpawn;
    public GameObject scriptHolder;
    public GameObject field;
    public TMP_InputField inputField;
    // Start is called before the first frame update
    void Start() {
        foodSpawn = scriptHolder.GetComponent<FoodSpawn>();
        inputField = field.GetComponent<TMP_InputField>();
    }

    // Update is called once per frame
    void Update() {
        int x;
        // Text that is not a whole number leaves maxFood unchanged.
        if (int.TryParse(inputField.text, out x))
            foodSpawn.maxFood = x;
        this.enabled = false;
    }
}
