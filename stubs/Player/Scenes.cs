// Stand-in for the game's scene files: the player builds each scene from its name, holding only
// what the scripts look up, with blank placeholder art. Every serialized field left empty is filled
// the way the editor would have it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

namespace Player
{
	public static class Scenes
	{
		static readonly Assembly game = typeof(GameManager).Assembly;

		/// <summary>How many elements an array field holds; any other array holds four.</summary>
		static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int>
		{
			{ "use_item", 5 }, { "use_focus", 5 }, { "screen_set", 8 }, { "name_frame", 2 }, { "name_label", 2 },
			{ "btn_move", 2 }, { "StageBtn", 25 }, { "StageClear", 25 }, { "page", 5 }, { "sc02_flip", 2 },
			{ "sc05_flip", 2 }, { "sprite", 10 }, { "bgm_list", 2 }, { "se_list", 2 }, { "dummys", 2 },
			{ "st08_key", 5 }, { "st10_switch", 16 }, { "st21_input", 3 }, { "st21_time", 3 }, { "st21_Pic_Btn", 2 },
		};

		/// <summary>
		/// Array elements named as the scripts parse them from taps ({0} the index, {1} the number from 1),
		/// by "Script.field" or by field; any other element is named after its field.
		/// </summary>
		static readonly Dictionary<string, string> elementNames = new Dictionary<string, string>
		{
			{ "input_sprt", "Input_Btn_{1:00}" }, { "st10_switch", "Input_Btn_{1:00}" }, { "ManagerSt04.input_sprt", "St04_Input_{1:00}" },
			{ "ManagerSt23.input_sprt", "Input_Coin_{1:00}" }, { "st08_key", "St08_Piano_{1:00}" }, { "rock_sprt", "St24_Rock_{1:00}" },
			{ "use_item", "Use_Item{0}" },
		};

		/// <summary>Fields whose object the scene names otherwise than the field (the name its tap reads).</summary>
		static readonly Dictionary<string, string> objectNames = new Dictionary<string, string> { { "st11_needle_dummy", "St11_Niddle_Dummy" }, { "st25_hole", "St25_Open" } };

		/// <summary>Scripts that an object filled for a field carries besides the placeholder's own.</summary>
		static readonly Dictionary<string, Type[]> fieldComponents = new Dictionary<string, Type[]>
		{
			{ "TitleManager.fade", new[] { typeof(Fade), typeof(FadeImage), typeof(uTools.uTweenColor) } },
			{ "UIManager.menu_obj", new[] { typeof(PointManager) } },
		};

		/// <summary>Art wider than a placeholder's one unit: an object carrying the script spans that many units (a picture scrubbed clean).</summary>
		public static readonly Dictionary<Type, float> artSizes = new Dictionary<Type, float> { { typeof(Scrub), 5 } };

		/// <summary>The objects of a stage that start hidden (blocker on, clear screen, menu and joint hidden).</summary>
		static readonly string[] stageHidden =
		{
			"Tool_Move", "Tool_Btn_Close", "Tool_Btn_Tap", "Tool_Serifu_Frame", "Tool_Name_Frame_01", "Tool_Name_Frame_02",
			"Menu_Obj", "Joint", "Clear_Obj", "Clear_Btn", "Hint_Frame", "Hint_Obj", "Hint_Close", "Hint_Tap",
			"Woman_Chara_Body", "Villian_Chara_Body", "Maid_Chara_Body", "Hint_Chara_Body",
			"Commons_Sc02_Flip_01", "Commons_Sc05_Flip_01", "Event_Base", "Result", "Result_Btn", "Result_Text",
			"Screen_Set_02", "Screen_Set_03", "Screen_Set_04", "Screen_Set_05", "Screen_Set_06", "Screen_Set_07", "Screen_Set_08",
			"St03_Open", "St03_Hint", "St04_Open_Obj_01", "St04_Open_Obj_02", "St04_Open_Obj_03", "St04_Open_Obj_04",
			"St05_Picture_02", "St05_Memory", "St07_Hole", "St08_Hint_Film", "St08_Memo", "St09_Shine", "St09_Stove_Dummy",
			"St10_Evidences", "St10_Memory", "St11_Record_02", "St12_Handkerchief_B", "St15_Evidences", "St15_Memory",
			"St20_Up_Glass", "St20_Toy_Dummy2", "St20_Memory", "St21_Open", "St21_On_Dummy", "Bottom_01", "Bottom_02",
			"St22_Evidence", "St22_Pink", "St22_Mos_Dummy", "St22_Mos_Smoke", "St22_Mos_Ash", "St24_Mark", "St24_Crystal_On",
			"St24_Whisky_In", "St25_Stand", "St25_Stand_Dummy", "St25_Stand_Sleep", "St25_Stand_Sleep_Dummy", "St25_Hide_Hole",
			"St25_Open",
		};

		/// <summary>The objects of a stage that take no tap until a script turns their collider on (a box a code opens).</summary>
		static readonly string[] stageLocked =
		{
			"St01_Box", "St02_Box", "St04_Box", "St05_Close", "St06_Close", "St08_Box", "St09_Box", "St10_Close", "St11_Box",
			"St11_Up_Recorder", "St11_Niddle_Dummy", "St13_Close", "St14_Box", "St15_Box", "St16_Box", "St17_Box", "St18_Box",
			"St19_Box", "St20_Box", "Com03_Table", "St23_Box", "St24_Box", "St25_Box", "St25_Up_Picture",
		};

		/// <summary>
		/// The objects of a stage whose art shows only once a script turns their renderer on (a part set
		/// in place, a pressed key); "St.NN/" keeps a name to that stage.
		/// </summary>
		static readonly string[] stageUnseen = new[]
		{
			"St09_Stove", "St11_Handle_Dummy", "St11_Record_01", "St11_Niddle_Dummy", "St18_Stool_Use", "St22_Rip", "St25_Hole_Goat",
			"Ending_Evidence", "Input_Coin_01", "Input_Coin_02", "Input_Coin_03",
		}.Concat(Numbered("St08_Piano", 5)).Concat(Numbered("St.18/Input_Btn", 16)).ToArray();

		/// <summary>
		/// Close-ups a stage's scene holds under UpScreen besides Text_Up, its evidence and one for each
		/// of its own dialogues (each object that talks opens its close-up).
		/// </summary>
		static readonly Dictionary<string, string[]> closeUps = new Dictionary<string, string[]>
		{
			{ "St.08", new[] { "St08_Memo" } },
			{ "St.20", new[] { "St20_Toy_02", "St20_Input" } },
			{ "St.21", new[] { "St21_On_Dummy" } },
			{ "St.22", new[] { "st22_item_rouge" } },
			{ "St.24", new[] { "St24_Window_Crystal" } },
		};

		/// <summary>Assets that the scene's lists name otherwise than their field: the sounds played by name.</summary>
		static readonly Dictionary<string, string> assetNames = new Dictionary<string, string>
		{
			{ "Se_List_01_Clip", "ドアが開く音" },
		};

		/// <summary>What every placeholder carries besides its collider and sprite renderer.</summary>
		static readonly Type[] art = { typeof(Collider2D), typeof(UISprite), typeof(UILabel), typeof(UI2DSprite), typeof(UIAnchor), typeof(tk2dSprite), typeof(SpriteManager) };
		static readonly Type[] tweens = { typeof(TweenAlpha), typeof(TweenPosition), typeof(TweenRotation) };

		static int placed;

		/// <summary>The folder that holds data/serifu: GAME_ROOT, or the nearest parent that has it.</summary>
		public static string Root
		{
			get
			{
				string root = Environment.GetEnvironmentVariable("GAME_ROOT");
				if (root != null) return root;
				for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				{
					if (Directory.Exists(Path.Combine(d.FullName, "data", "serifu"))) return d.FullName;
				}
				return Directory.GetCurrentDirectory();
			}
		}

		public static Type ScriptFor(string scene)
		{
			switch (scene)
			{
				case "Sys.Title": return typeof(TitleManager);
				case "Sys.StageSelect": return typeof(SelectManager);
				case "Eve.Opening": return typeof(OpeningManager);
				case "Eve.Ending":
				case "Eve.NormalEnding":
				case "Eve.TrueEnding": return typeof(EndingManager);
			}
			if (scene.StartsWith("St.")) return game.GetType("ManagerSt" + scene.Substring(3));
			return null;
		}

		public static void Build(string scene)
		{
			placed = 0;
			Type script = ScriptFor(scene);
			if (script == null)
			{
				Runtime.Print("[player] no scene is built for '" + scene + "': an empty scene");
				return;
			}
			GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
			cam.transform.position = new Vector3(0, 0, -10);
			cam.AddComponent<Camera>();
			GameObject uicam = new GameObject("UICamera") { tag = "UICamera" };
			uicam.AddComponent<Camera>();
			new GameObject("AdManager").AddComponent<GameAd>();
			if (typeof(GameManager).IsAssignableFrom(script)) BuildStage(scene);
			Component main = new GameObject("Manager").AddComponent(script);
			if (typeof(GameManager).IsAssignableFrom(script)) Find("ClearObj").transform.SetParent(main.transform, false);
			Fill(main, scene);
			if (scene == "Sys.StageSelect") Hide(new[] { "Btn_Back" }.Concat(Numbered("StageBtn", 25)).Concat(Numbered("StageClear", 25)).Concat(Numbered("Page", 5).Skip(1)), scene);
			if (!typeof(GameManager).IsAssignableFrom(script)) return;
			Hide(stageHidden, scene);
			foreach (GameObject go in Held(stageLocked, scene)) go.GetComponent<BoxCollider>().enabled = false;
			foreach (GameObject go in Held(stageUnseen, scene)) go.GetComponent<SpriteRenderer>().enabled = false;
		}

		/// <summary>The scene's objects of a list's names: those of every stage and those kept to this one.</summary>
		static IEnumerable<GameObject> Held(IEnumerable<string> names, string scene)
		{
			return names.Where(n => !n.Contains('/') || n.StartsWith(scene + "/")).Select(n => Find(n.Substring(n.IndexOf('/') + 1))).Where(go => go != null);
		}

		/// <summary>The objects every GameManager scene holds, found by name by the scripts.</summary>
		static void BuildStage(string scene)
		{
			GameObject root = new GameObject("NGUI Root");
			UIManager ui = root.AddComponent<UIManager>();
			root.AddComponent<BtnManager>();
			GameObject joint = new GameObject("Joint");
			joint.transform.SetParent(root.transform, false);
			ui.joint.obj = joint;
			Fill(ui, scene);
			Child(ui.tool.top, "Item_Frame", typeof(ItemManager));
			Child(ui.tool.bottom, "Text_Frame", typeof(CharacterManager), typeof(SerifuManager));
			Fill(new GameObject("Screen").AddComponent<ScreenManager>(), scene);
			GameObject up = new GameObject("UpScreen");
			string st = scene.StartsWith("St.") ? "St" + scene.Substring(3) + "_" : "-";
			IEnumerable<string> shown = new[] { "Text_Up", "TextUp", st + "Evidence" }
				.Concat(Table("stage", scene).data.Select(d => d.name))
				.Concat(closeUps.TryGetValue(scene, out string[] more) ? more : new string[0]);
			foreach (string name in shown.Distinct())
			{
				Placeholder(name).transform.SetParent(up.transform, true);
			}
			up.AddComponent<UpscreenManager>();
			Fill(new GameObject("Game").AddComponent<GameEffects>(), scene);
			Fill(new GameObject("ClearObj").AddComponent<ClearObj>(), scene);
			foreach (Component c in new Component[] { Find("Item_Frame").GetComponent<ItemManager>(), Find("Text_Frame").GetComponent<CharacterManager>(), Find("Text_Frame").GetComponent<SerifuManager>() })
			{
				Fill(c, scene);
			}
			GameObject blocker = Find("Gimmic_Blocker");
			blocker.transform.position = new Vector3(0, 0, -5);
			blocker.GetComponent<BoxCollider>().size = new Vector3(100000, 100000, 1);
		}

		static void Child(GameObject parent, string name, params Type[] scripts)
		{
			GameObject child = new GameObject(name);
			child.transform.SetParent(parent.transform, false);
			foreach (Type t in scripts) child.AddComponent(t);
		}

		static IEnumerable<string> Numbered(string name, int count)
		{
			return Enumerable.Range(1, count).Select(i => name + "_" + i.ToString("00"));
		}

		static void Hide(IEnumerable<string> names, string scene)
		{
			foreach (GameObject go in Held(names, scene)) go.SetActive(false);
		}

		/// <summary>Any object of the scene by name, inactive ones included; an active one first.</summary>
		public static GameObject Find(string name)
		{
			GameObject found = null;
			foreach (GameObject go in Runtime.Objects)
			{
				if (go.name != name) continue;
				if (go.activeInHierarchy) return go;
				found = found ?? go;
			}
			return found;
		}

		/// <summary>
		/// A placeholder as the scene's art would be: a collider to tap, a sprite renderer with a blank
		/// sprite named after it, the NGUI widgets and tweens the scripts fetch, tagged Touch, each at
		/// its own place so that a tap on it hits it alone.
		/// </summary>
		public static GameObject Placeholder(string name)
		{
			GameObject go = new GameObject(name) { tag = "Touch" };
			go.transform.position = new Vector3(100 + placed % 50 * 2, 100 + placed / 50 * 2, 0);
			placed++;
			go.AddComponent<BoxCollider>();
			go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
			foreach (Type t in art.Concat(tweens)) go.AddComponent(t);
			foreach (UITweener tween in go.GetComponents<UITweener>()) tween.enabled = false;
			go.GetComponent<TweenPosition>().from = go.transform.localPosition;
			go.GetComponent<TweenPosition>().to = go.transform.localPosition + new Vector3(1, 0, 0);
			Fill(go.GetComponent<SpriteManager>(), null);
			return go;
		}

		/// <summary>Fills a script's empty serialized fields the way the editor would.</summary>
		public static void Fill(Component script, string scene)
		{
			Fill(script, script.GetType(), "", script, scene);
		}

		static void Fill(object target, Type type, string prefix, Component owner, string scene)
		{
			foreach (FieldInfo f in SerializedFields(type))
			{
				object value = f.GetValue(target);
				string name = objectNames.TryGetValue(f.Name, out string given) ? given : TitleCase(prefix + f.Name);
				Type ft = f.FieldType;
				if (ft == typeof(string))
				{
					if (value == null) f.SetValue(target, "");
				}
				else if (ft.IsArray && IsAsset(ft.GetElementType()) || ft.IsArray && IsSerializable(ft.GetElementType()))
				{
					if (value != null && ((Array)value).Length > 0) continue;
					Array array = Array.CreateInstance(ft.GetElementType(), Length(f, target));
					string pattern = elementNames.TryGetValue(owner.GetType().Name + "." + f.Name, out string named) || elementNames.TryGetValue(f.Name, out named) ? named : name + "_{1:00}";
					for (int i = 0; i < array.Length; i++)
					{
						string element = ft.GetElementType() == typeof(Sprite) ? owner.name + "_" + i : string.Format(pattern, i, i + 1);
						array.SetValue(Make(ft.GetElementType(), element, owner, scene, null), i);
					}
					f.SetValue(target, array);
				}
				else if (IsAsset(ft))
				{
					if (value == null) f.SetValue(target, Make(ft, name, owner, scene, owner.GetType().Name + "." + prefix.ToLower() + f.Name));
				}
				else if (IsSerializable(ft))
				{
					object boxed = value ?? Activator.CreateInstance(ft);
					Fill(boxed, ft, prefix + f.Name + "_", owner, scene);
					f.SetValue(target, boxed);
				}
			}
		}

		static object Make(Type type, string name, Component owner, string scene, string field)
		{
			if (type == typeof(GameObject)) return Extra(Find(name) ?? Placeholder(name), field, scene);
			if (type == typeof(SerifuSetting)) return Table(name.ToLower(), scene);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (type.Assembly == game && typeof(MonoBehaviour).IsAssignableFrom(type) && !art.Concat(tweens).Contains(type))
				{
					UnityEngine.Object existing = Runtime.Objects.Select(go => go.GetComponent(type)).FirstOrDefault(c => c != null);
					if (existing != null) return existing;
				}
				GameObject go = Extra(Placeholder(name), field, scene);
				Component c = go.GetComponent(type) ?? go.AddComponent(type);
				if (type.Assembly == game) Fill(c, scene);
				return c;
			}
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
				asset.name = assetNames.TryGetValue(name, out string named) ? named : name;
				return asset;
			}
			object plain = Activator.CreateInstance(type);
			Fill(plain, type, name + "_", owner, scene);
			return plain;
		}

		static GameObject Extra(GameObject go, string field, string scene)
		{
			if (field != null && fieldComponents.TryGetValue(field, out Type[] scripts))
			{
				foreach (Type t in scripts) Fill(go.AddComponent(t), scene);
			}
			return go;
		}

		/// <summary>A dialogue table from data/serifu: cmn, item, hint, or the scene's own for "stage".</summary>
		static SerifuSetting Table(string field, string scene)
		{
			string file = field == "stage" ? (scene.StartsWith("Eve.") && scene.EndsWith("Ending") ? "Eve.Ending" : scene) : field;
			string path = Path.Combine(Root, "data", "serifu", file + ".json");
			SerifuSetting table = File.Exists(path)
				? JsonSerializer.Deserialize<SerifuSetting>(File.ReadAllText(path), new JsonSerializerOptions { IncludeFields = true })
				: new SerifuSetting { data = new SerifuSetting.Data[0] };
			table.name = file;
			return table;
		}

		static int Length(FieldInfo f, object target)
		{
			if (arrayLengths.TryGetValue(f.Name, out int n)) return n;
			if (f.Name == "input_sprt" && target.GetType().GetField("input_num", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(target) is Array inputs) return inputs.Length;
			return 4;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly == game; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
				}
			}
		}

		static bool IsAsset(Type t) { return t == typeof(GameObject) || typeof(UnityEngine.Object).IsAssignableFrom(t); }

		static bool IsSerializable(Type t) { return t.Assembly == game && t.IsSerializable && !t.IsEnum && !typeof(UnityEngine.Object).IsAssignableFrom(t); }

		/// <summary>"st01_box" gives "St01_Box".</summary>
		static string TitleCase(string field)
		{
			return string.Join("_", field.Split('_').Where(p => p.Length > 0).Select(p => char.ToUpper(p[0]) + p.Substring(1)));
		}
	}
}
