/*
 * Each frame writes the child counts of the "HCells" and "CCells" holders into the "CellAmount"
 * text as green and red totals.
 */
using UnityEngine;
using TMPro;

public class WriteInfo : MonoBehaviour {
    
    private GameObject cellInfoText;
    private TextMeshProUGUI cellInfoTextMeshPro;
    private GameObject greenFolder;
    private int greenAmount; 
    private GameObject redFolder;
    private int redAmount;

    // Start is called before the first frame update
    void Start() {
        cellInfoText = GameObject.Find("CellAmount");
        cellInfoTextMeshPro = cellInfoText.GetComponent<TextMeshProUGUI>();
        greenFolder = GameObject.Find("HCells");
        redFolder = GameObject.Find("CCells");
    }

    // Update is called once per frame
    void Update() {
        // The totals are counted again every frame rather than tracked, so they follow whatever
        // the cell scripts add to or remove from these holders.
        greenAmount = greenFolder.transform.childCount;
        redAmount = redFolder.transform.childCount;
        Debug.Log(greenAmount);
        cellInfoTextMeshPro.text = "Greens: " + greenAmount + ", Reds: " + redAmount;
    }
}
