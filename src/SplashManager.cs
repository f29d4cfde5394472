/*
 * Runs once at startup. When the first-launch flag reads false, it writes default values for the
 * cake, cupcake and pancake choices and the two sound switches. It then always sets that flag and
 * loads the scene at build index 1.
 */
using UnityEngine;

/// <summary>
/// First scene: seeds the unlocked-item flags and the sound defaults once, then opens scene 1.
/// </summary>
public class SplashManager : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// The flag is set true after this block on every run, so later starts skip it as long as
		// the stored value reads true, leaving choices made since then untouched.
		if (!MyUtils.GetBool (MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME)) {

			// Only the plain cake starts enabled; the cupcake and pancake flags start off.
			MyUtils.SetBool(MyConstants.SIMPLE_CAKE, true);
			MyUtils.SetBool(MyConstants.CUP_CAKE, false);
			MyUtils.SetBool(MyConstants.PAN_CAKE, false);
			
			// In every group below, even-numbered entries start true and odd ones false; for
			// example, CakeMaskBrush0, 2, 4 and 6 are on and 1, 3, 5 and 7 are off.
			MyUtils.SetBool("CakeMaskBrush0", true);
			MyUtils.SetBool("CakeMaskBrush1", false);
			MyUtils.SetBool("CakeMaskBrush2", true);
			MyUtils.SetBool("CakeMaskBrush3", false);
			MyUtils.SetBool("CakeMaskBrush4", true);
			MyUtils.SetBool("CakeMaskBrush5", false);
			MyUtils.SetBool("CakeMaskBrush6", true);
			MyUtils.SetBool("CakeMaskBrush7", false);
			
			
			MyUtils.SetBool("CakeUpperTexture0", true);
			MyUtils.SetBool("CakeUpperTexture1", false);
			MyUtils.SetBool("CakeUpperTexture2", true);
			MyUtils.SetBool("CakeUpperTexture3", false);
			MyUtils.SetBool("CakeUpperTexture4", true);
			MyUtils.SetBool("CakeUpperTexture5", false);
			MyUtils.SetBool("CakeUpperTexture6", true);
			MyUtils.SetBool("CakeUpperTexture7", false);
			
			
			MyUtils.SetBool("CakeSideTexture0", true);
			MyUtils.SetBool("CakeSideTexture1", false);
			MyUtils.SetBool("CakeSideTexture2", true);
			MyUtils.SetBool("CakeSideTexture3", false);
			MyUtils.SetBool("CakeSideTexture4", true);
			MyUtils.SetBool("CakeSideTexture5", false);
			MyUtils.SetBool("CakeSideTexture6", true);
			MyUtils.SetBool("CakeSideTexture7", false);
			
			
			MyUtils.SetBool("CakeTopDecoration0", true);
			MyUtils.SetBool("CakeTopDecoration1", false);
			MyUtils.SetBool("CakeTopDecoration2", true);
			MyUtils.SetBool("CakeTopDecoration3", false);
			MyUtils.SetBool("CakeTopDecoration4", true);
			MyUtils.SetBool("CakeTopDecoration5", false);
			MyUtils.SetBool("CakeTopDecoration6", true);
			MyUtils.SetBool("CakeTopDecoration7", false);
			
			
			MyUtils.SetBool("CakeFruitTopping0", true);
			MyUtils.SetBool("CakeFruitTopping1", false);
			MyUtils.SetBool("CakeFruitTopping2", true);
			MyUtils.SetBool("CakeFruitTopping3", false);
			MyUtils.SetBool("CakeFruitTopping4", true);
			MyUtils.SetBool("CakeFruitTopping5", false);
			MyUtils.SetBool("CakeFruitTopping6", true);
			MyUtils.SetBool("CakeFruitTopping7", false);
			
			
			MyUtils.SetBool("CupCakeSelectCup0", true);
			MyUtils.SetBool("CupCakeSelectCup1", false);
			MyUtils.SetBool("CupCakeSelectCup2", true);
			MyUtils.SetBool("CupCakeSelectCup3", false);
			MyUtils.SetBool("CupCakeSelectCup4", true);
			MyUtils.SetBool("CupCakeSelectCup5", false);
			MyUtils.SetBool("CupCakeSelectCup6", true);
			MyUtils.SetBool("CupCakeSelectCup7", false);


			MyUtils.SetBool("CupCakeToppingCream0", true);
			MyUtils.SetBool("CupCakeToppingCream1", false);
			MyUtils.SetBool("CupCakeToppingCream2", true);
			MyUtils.SetBool("CupCakeToppingCream3", false);
			MyUtils.SetBool("CupCakeToppingCream4", true);
			MyUtils.SetBool("CupCakeToppingCream5", false);
			MyUtils.SetBool("CupCakeToppingCream6", true);
			MyUtils.SetBool("CupCakeToppingCream7", false);

			// Group sizes differ: most run 0 to 7, CupCakeFruitSelect runs 0 to 4,
			// CupCakeDecoration 0 to 2 and PanCakeLiquid 0 to 6. An index not listed here is never
			// written by this block.
			MyUtils.SetBool("CupCakeFruitSelect0", true);
			MyUtils.SetBool("CupCakeFruitSelect1", false);
			MyUtils.SetBool("CupCakeFruitSelect2", true);
			MyUtils.SetBool("CupCakeFruitSelect3", false);
			MyUtils.SetBool("CupCakeFruitSelect4", true);

			MyUtils.SetBool("CupCakeDecoration0", true);
			MyUtils.SetBool("CupCakeDecoration1", false);
			MyUtils.SetBool("CupCakeDecoration2", true);

			MyUtils.SetBool("PanCakeLiquid0", true);
			MyUtils.SetBool("PanCakeLiquid1", false);
			MyUtils.SetBool("PanCakeLiquid2", true);
			MyUtils.SetBool("PanCakeLiquid3", false);
			MyUtils.SetBool("PanCakeLiquid4", true);
			MyUtils.SetBool("PanCakeLiquid5", false);
			MyUtils.SetBool("PanCakeLiquid6", true);

			// Sound and SFX start on; a later launch keeps the player's choice.
			MyUtils.SetBool (MyConstants.KEY_SOUND, true);
			MyUtils.SetBool (MyConstants.SFX_KEY_SOUND, true);
			
		}
		// Set after the defaults so it still reads false until they are all stored; writing it
		// again on later launches changes nothing.
		MyUtils.SetBool (MyConstants.KEY_IS_APP_LAUNCHED_FIRST_TIME, true);
		// Loads by build index, not by name, so the scene order in the build settings decides what
		// opens next.
		Application.LoadLevel (1);
	}
}
