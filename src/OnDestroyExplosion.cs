using UnityEngine;

public class OnDestroyExplosion : MonoBehaviour {
	public bool explodes;
	public bool thisIsCatdollar;

	void OnDestroy() {
		// Skipped while the scene is ending, so objects unloaded with the scene spawn no effects
		// or sound.
		if (!GameCtrl.instance.sceneEnding) {

			// A cat-dollar that the player collects (PlayerCtrl clears the flag) only raises the flag
			// again. Any other falls through to the effect branches.
			if (thisIsCatdollar && !GameCtrl.instance.CatDollarShouldExplode)
            {
				GameCtrl.instance.CatDollarShouldExplode = true;
            }
			else if (explodes) {
                AudioCtrl.instance.MineBombExplosion();
                SFXCtrl.instance.Explosion(gameObject.transform.position);

            } else {

                SFXCtrl.instance.ExplosionDumai(gameObject.transform.position);
            }

		}
	}
}
