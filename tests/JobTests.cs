/*
 * Drives the game through Game.Layout and Game.Act, with some direct prefab copies, presses and
 * enables, then reads the scene from the children of the Food, HCells and CCells holders. Each
 * test starts from Layout, directly or through EmptyField, so no earlier objects remain. Frame
 * counts in the run actions time the spawning, eating, splitting and dying, and positions are
 * compared to three decimal places.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One scene for the process: the tests stay in one class, run one at a time.
public class JobTests {
    private static Transform Holder(string name) => GameObject.Find(name).transform;

    private static int Count(string holder) => Holder(holder).childCount;

    private static Vector3 At(string holder, int index) => Holder(holder).GetChild(index).position;

    /// <summary>
    /// Lays out the scene, then plays a frame with 0 typed and one with ClearScript on; the tests
    /// that use it count on no food appearing on its own.
    /// </summary>
    private static void EmptyField() {
        Game.Layout();
        Game.Act("food 0");
        Game.Act("clear");
    }

    private static void PutFood(float x, float y, int count) {
        for (int i = 0; i < count; i++) {
            Object.Instantiate(Game.scripts.GetComponent<FoodSpawn>().food, new Vector2(x, y), Quaternion.identity, Holder("Food"));
        }
    }

    // 15 pixels a unit, the origin at pixel 960 540.
    private static void Click(string colour, int x, int y) => Game.Act($"{colour} {960 + x * 15} {540 + y * 15}");

    [Fact]
    public void FoodFillsTheFieldToTheLimitAndRefillsAtOnce() {
        Game.Layout();
        Game.Act("run 10");
        var food = Enumerable.Range(0, 10).Select(i => At("Food", i)).ToList();
        // The first ten spawns lie within x ±60 and y ±35, and not all of them at one x.
        Assert.All(food, p => Assert.True(p.x >= -60f && p.x <= 60f && p.y >= -35f && p.y <= 35f));
        Assert.True(food.Select(p => p.x).Distinct().Count() > 1);
        // 505 frames in all hold the count at 500, and two frames after a destroy it is 500 again.
        Game.Act("run 495");
        Assert.Equal(500, Count("Food"));
        Object.Destroy(Holder("Food").GetChild(0).gameObject);
        Game.Act("run 2");
        Assert.Equal(500, Count("Food"));
    }

    [Fact]
    public void SetMakesTheTypedWholeNumberTheFoodLimit() {
        Game.Layout();
        Game.Act("food 7");
        Game.Act("run 20");
        Assert.Equal(7, Count("Food"));
    }

    [Fact]
    public void TextThatIsNotAWholeNumberLeavesTheFoodLimit() {
        Game.Layout();
        Game.Act("food 7");
        // Text that is not a number, and a bare "food" that types nothing, both keep the limit at
        // 7.
        Game.Act("food seven");
        Game.Act("food");
        Assert.Equal(7, Game.scripts.GetComponent<FoodSpawn>().maxFood);
    }

    [Fact]
    public void GreenPlacesOnePlantEaterAtTheNextClickOnly() {
        EmptyField();
        Game.scripts.GetComponent<GreenCellSpawn>().enabled = true;
        Game.Act("run 2");
        Assert.Equal(0, Count("HCells"));
        // Pixel 1110 690 lies 150 pixels right of and above the centre, and 150 / 15 = 10 units.
        Input.PressMouse(1110, 690);
        Game.Act("run 1");
        Assert.Equal(10f, At("HCells", 0).x, 3);
        Assert.Equal(10f, At("HCells", 0).y, 3);
        Input.PressMouse(960, 540);
        Game.Act("run 1");
        Assert.Equal(1, Count("HCells"));
    }

    [Fact]
    public void RedPlacesOneHunterAtTheClickedPoint() {
        EmptyField();
        // (810 - 960) / 15 = -10 and (465 - 540) / 15 = -5.
        Game.Act("red 810 465");
        Assert.Equal(-10f, At("CCells", 0).x, 3);
        Assert.Equal(-5f, At("CCells", 0).y, 3);
    }

    [Fact]
    public void PlantEaterStepsToFoodEatsFiveAndSplits() {
        EmptyField();
        Click("green", 0, 0);
        PutFood(3, 0, 5);
        Game.Act("run 1");
        // One frame moves the cell 0.3 of the 3 units to the five food stacked at x 3.
        Assert.Equal(0.3f, At("HCells", 0).x, 3);
        Game.Act("run 6");
        Assert.Equal(0, Count("Food"));
        Assert.Equal(2, Count("HCells"));
    }

    [Fact]
    public void HunterStepsToPlantEatersEatsTwoAndSplits() {
        EmptyField();
        Click("green", 3, 0);
        Click("green", 3, 0);
        Click("red", 0, 0);
        Game.Act("run 1");
        Assert.Equal(0.25f, At("CCells", 0).x, 3);
        Game.Act("run 8");
        Assert.Equal(0, Count("HCells"));
        Assert.Equal(2, Count("CCells"));
    }

    [Fact]
    public void CellsStepTowardTheNearestTargetAndStandStillWithNone() {
        EmptyField();
        Click("red", 0, 20);
        Click("green", 0, 0);
        Assert.Equal(20f, At("CCells", 0).y, 3);
        Game.Act("run 2");
        Assert.Equal(0f, At("HCells", 0).x, 3);
        Click("green", 10, 19);
        PutFood(20, 0, 1);
        PutFood(-5, 0, 1);
        // The plant eater turns to the food at -5, nearer than the one at 20; the hunter turns to
        // the new plant eater at (10, 19), nearer than the one at the origin.
        Game.Act("run 1");
        Assert.True(At("HCells", 0).x < 0f);
        Assert.True(At("CCells", 0).x > 0f);
    }

    [Fact]
    public void EatingWithoutASplitDoesNotDelayStarving() {
        EmptyField();
        Click("green", 0, 0);
        Game.Act("run 250");
        PutFood(0, 0, 4);
        Game.Act("run 245");
        // The four food are gone and the cell is alive 496 frames from the click, yet 10 frames
        // later it has starved.
        Assert.Equal((0, 1), (Count("Food"), Count("HCells")));
        Game.Act("run 10");
        Assert.Equal(0, Count("HCells"));
        Click("red", 0, 0);
        Game.Act("run 250");
        Click("green", 0, 0);
        Game.Act("run 366");
        // Likewise the hunter, fed one plant eater, lives 618 frames from its click and is gone by
        // 633.
        Assert.Equal((0, 1), (Count("HCells"), Count("CCells")));
        Game.Act("run 15");
        Assert.Equal(0, Count("CCells"));
    }

    [Fact]
    public void ASplitRefillsHungerButAgeStillEndsTheCell() {
        EmptyField();
        Click("green", 0, 0);
        Game.Act("run 250");
        PutFood(0, 0, 5);
        Game.Act("run 1");
        Assert.Equal(2, Count("HCells"));
        Object.Destroy(Holder("HCells").GetChild(1).gameObject);
        Game.Act("run 449");
        PutFood(0, 0, 5);
        Game.Act("run 1");
        // A second split 702 frames from the click shows the first split refilled its hunger,
        // since an unsplit cell was gone by 506.
        Assert.Equal(2, Count("HCells"));
        Game.Act("run 290");
        Assert.Equal(2, Count("HCells"));
        Game.Act("run 15");
        // By 1007 frames one cell has ended by age despite the refills.
        Assert.Equal(1, Count("HCells"));
    }

    [Fact]
    public void ClearEmptiesTheFieldEachTimeItIsPressed() {
        Game.Layout();
        Game.Act("run 20");
        Click("green", 0, 0);
        Click("red", 10, 10);
        Game.Act("clear");
        Assert.Equal((0, 0, 0), (Count("Food"), Count("HCells"), Count("CCells")));
        Game.Act("run 5");
        Click("green", 0, 0);
        Game.Act("clear");
        Assert.Equal((0, 0, 0), (Count("Food"), Count("HCells"), Count("CCells")));
    }

    [Fact]
    public void CounterShowsGreensAndReds() {
        Game.Layout();
        Assert.Equal("Greens: 0, Reds: 0", Game.Act("run 1"));
        Click("green", 0, 0);
        Click("green", 20, 0);
        Click("red", -20, 0);
        Assert.Equal("Greens: 2, Reds: 1", Game.Act("run 1"));
    }
}
