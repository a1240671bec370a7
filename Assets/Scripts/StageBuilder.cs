/*
 * Creates a stage from a text asset at Resources/Level/<level>. The first line names a material
 * pattern, used for the skybox and for every shape. Each later line holds a shape prefab name, a
 * rotation and a crystal number separated by single spaces, and reading stops at the first empty
 * line. Every shape is instantiated under a new "stage" object, the last one is set up as the
 * goal, and the list goes to Stage.Setup. Returns that root object, or null when the level asset
 * is missing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// ヒエラルキーにステージの情報を作るだけ
public class StageBuilder : MonoBehaviour {
	struct ShapeInfo { // Resources/Level/以下のファイルを読み取る用
		public string name; // プレハブの名前
		public int rotation; // 回転角度
		public int crystal; // 取れる結晶
	}

	public StageBuilder() {
	}

	public GameObject Build(int level, int beginningShapeIndex) {
		TextAsset csv = (TextAsset)Resources.Load("Level/" + level);
		if (csv == null) {
			Debug.LogError("Level not found. level=" + level);
			return null;
		}
		// A trailing newline gives a final empty entry, which the loop below treats as the end.
		string[] lines = csv.text.Replace("\r\n", "\n").Split('\n');

	// ファイル読み込みここから
		// 読み込む変数
		String material = string.Empty;
		List<ShapeInfo> shapeInfos = new List<ShapeInfo>();

		// 読み込み処理
		int index = 0;
		foreach (string line in lines) {
			// CRLF line ends are made '\n' first, so no '\r' is left on the material name.
			if (line == string.Empty) {
				break;
			}
			if (index == 0) { // 先頭行の処理
				material = line;
			} else {
				// A line "<name> 90 2" gives rotation 90 and crystal 2. int.Parse throws on a
				// field that is not a number.
				string[] values = line.Split (' ');
				ShapeInfo shapeInfo = new ShapeInfo();
				shapeInfo.name = values[0];
				shapeInfo.rotation = int.Parse(values[1]);
				shapeInfo.crystal = int.Parse(values[2]);
				shapeInfos.Add(shapeInfo);
			}
			index++;
		} // 元データの読み込み終わり
	// ファイル読み込みここまで

	// データ解析ここから
		GameObject stageObject = new GameObject("stage"); // ここにステージのオブジェクト以下を入れる
		Stage stage = stageObject.AddComponent<Stage>(); // スクリプト登録

		// 見た目関連の情報
		stage.SetSkybox(material);

		// 構成部分を作成
		// 足場関連処理
		List<StageShape> shapes = new List<StageShape>();
		{
			int idx = 0;

			foreach(ShapeInfo info in shapeInfos) {
				GameObject shapeObject = GenerateShape(info.name, stageObject);
				StageShape shape = shapeObject.GetComponent<StageShape>();

				// セットアップに登録
				bool isLast = (idx + 1 == shapeInfos.Count);

				int crystal;
				// Collected crystals are looked up by shape index alone. A shape whose crystal was
				// already collected gets crystal 0, which places none.
				if (UserDataUtil.HasGotCrystal(idx)) {
					crystal = 0;
				} else {
					crystal = info.crystal;
				}

				shape.Setup(idx, isLast, material, info.rotation, crystal);

				// バッファにストック登録
				shapes.Add(shape);
				idx++;
			}
		}
		stage.Setup(shapes, material, beginningShapeIndex);
	// データ解析ここまで

		return stageObject;
	}

	private GameObject GenerateShape(string name, GameObject parent) {
		GameObject prefab = (GameObject)Resources.Load("Shape/" + name);
		if (prefab == null) {
			Debug.LogError("Shape not found.name=" + name);
		}
		GameObject obj = Instantiate(prefab, parent.transform);

		// 影の最適化(iPhone X)
		if (!ViewHelper.IsMatchedIPhoneXScreenSize()) {
			foreach (MeshRenderer meshRenderer in obj.GetComponentsInChildren<MeshRenderer>()) {
				meshRenderer.receiveShadows = true;
			}
		}
		return obj;
	}

	public void DestroyStage(GameObject stage) {
		Destroy(stage);
	}

	public void BuildForDebug() {
	}
}
