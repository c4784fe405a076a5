/*
 * Destroys its own game object once tapLife drops below maxLife, checked every frame.
 */
using UnityEngine;

public class ForPursuitImageToDestroy : MonoBehaviour {

	// 追いかけイメージを見てノラをタップしたら（Lifeが最大値を下回ったら）消す
	void Update () {
		if (UserData.instance.data.tapLife < UserData.instance.data.maxLife) {
			Destroy (gameObject);
		}
	}
}
