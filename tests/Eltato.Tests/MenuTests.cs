using System;
using System.Collections.Generic;
using System.Reflection;
using Eltato.Data;
using Eltato.Gameplay;
using Eltato.Inputs;
using Eltato.Persistence;
using Eltato.Player.References;
using Eltato.Shake;
using Eltato.Shared;
using Eltato.Shared.Enums;
using Eltato.UI;
using Eltato.UIElements;
using FMODUnity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;

namespace Eltato.Tests
{
    /// <summary>
    /// The menus (Eltato.UI), each test on a fresh save folder and a new game's slot.
    /// </summary>
    public class MenuTests : SaveFolderTest
    {
        private readonly UIScene scene;

        public MenuTests()
        {
            PlayerReference.Reset();
            scene = new UIScene();
        }

        public override void Dispose()
        {
            scene.Dispose();
            Shaker.ShakeActive = true;
            PlayerInputs.SubWeaponCombo = true;
            GameplayReferences.DamagePopupActive = true;
            base.Dispose();
        }

        [Fact]
        public void SubmitDuringTheIntroFadeShowsTheButtonsAndSelectsTheFirstNextFrame()
        {
            var buttons = scene.Make<Animator>();
            buttons.runtimeAnimatorController.animationClips = new[] { UIScene.Clip("FadeIn", 1f) };
            var menu = scene.Make<MainMenu>(("buttonsAnimator", buttons));
            EngineLoop.Step(0.02f);
            Assert.Equal("FadeIn", buttons.CurrentState);

            UIScene.Tap("UI/Submit");
            Assert.Equal("Normal", buttons.CurrentState);
            Assert.Null(UIScene.Selected);
            EngineLoop.Step(0.02f);

            Assert.Same(menu.Get<Button>("firstBtn").gameObject, UIScene.Selected);
        }

        [Fact]
        public void CharacterCreationMovesChooseTheLookAndYesStartsANewSlotWithIt()
        {
            var manager = scene.Make<UIManager>();
            var image = scene.Make<Image>();
            image.material = new Material();
            var screen = scene.Make<CharacterCreationScreen>(("previewImage", image));
            bool newGame = false;
            screen.Get<UnityEvent>("onNewGame").AddListener(() => newGame = true);
            PersistenceManager.Save("Probe", 1);

            foreach (var move in new[] { Vector2.right, Vector2.down, Vector2.right, Vector2.right, Vector2.right, Vector2.up })
                UIScene.Move(move);
            UIScene.Tap("UI/Submit");
            EngineLoop.Step(0.02f);
            Assert.Same(manager.Get<Popup>("bigPopup").Get<Button>("confirmButton").gameObject, UIScene.Selected);
            UIScene.SubmitSelected();

            var look = PlayerReference.PlayerCharacteristic;
            Assert.Equal((1, 2, 0), (look.appearenceIndex, look.skinIndex, look.hairIndex));
            Assert.True(newGame);
            Assert.Equal(0, PersistenceManager.Load("Probe", 0));
        }

        [Fact]
        public void SavingIntoAnEmptySlotShowsItsDetailsAndDeletingClearsIt()
        {
            var slot = scene.Make<SaveButton>();
            slot.Set("button", slot.gameObject.AddComponent<Button>());
            var forest = new Sprite();
            var saveUI = scene.Make<SaveUI>(("saveButtons", new[] { slot }),
                ("areaIcons", new Dictionary<GameArea, Sprite> { [GameArea.Forest] = forest }));
            var manager = scene.Make<UIManager>(("saveUI", saveUI));
            var slotData = new GameSlotData(new PlayerInventoryData { Gold = 1234 }, null) { gameArea = GameArea.Forest };
            slotData.playerStatus.level = 7;
            PersistenceManager.Save(nameof(GameSlotData), slotData);
            string Shown(string field) => saveUI.Get<TextMeshProUGUI>(field).text;

            saveUI.OpenSave(() => { });
            slot.OnSelect();
            Assert.Equal(("---", "---"), (Shown("level"), Shown("gold")));

            slot.OnConfirm();
            Assert.Equal(("7", "1234"), (Shown("level"), Shown("gold")));
            Assert.Same(forest, slot.Get<Image>("areaIcon").sprite);
            Assert.Equal(7, PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(0).AsTask().Result.playerStatus.level);

            saveUI.OnSaveSuccessfullyEnd();
            UIScene.Tap("UI/Extra");
            EngineLoop.Step(0.02f);
            Assert.Same(manager.Get<Popup>("bigPopup").Get<Button>("denyButton").gameObject, UIScene.Selected);
            manager.Get<Popup>("bigPopup").Get<Button>("confirmButton").Select();
            UIScene.SubmitSelected();

            Assert.Null(PersistenceManager.LoadDataFromSlotAsync<GameSlotData>(0).AsTask().Result);
            Assert.Same(saveUI.Get<Sprite>("emptyArea"), slot.Get<Image>("areaIcon").sprite);
        }

        [Fact]
        public void GameplayOptionsStartAllOnAndATurnedOffOptionIsSavedAndRaisedOnClose()
        {
            var settings = scene.Make<UIManager>().Get<Settings>("settings");
            var gameplay = settings.Get<GameplaySettings>("gameplaySettings");
            var saved = PersistenceManager.LoadGlobalFile<GameplayOptionsData>(null);
            Assert.True(saved.subWeaponCombo && saved.damagePopup && saved.screenShake && saved.gamepadVibration);
            GameplayOptionsData raised = null;
            Action<GameplayOptionsData> heard = data => raised = data;
            GameplaySettings.OnChangeGameplaySettings += heard;
            var screenShake = gameplay.Get<Navigator>("screenShakeNavigator");
            screenShake.Get<UnityEvent<int>>("onValueChanged").AddListener(gameplay.OnSetScreenShake);

            settings.OpenSettings(() => { });
            screenShake.Select();
            UIScene.MoveSelected(MoveDirection.Left);
            settings.OnCloseSettings();
            GameplaySettings.OnChangeGameplaySettings -= heard;

            saved = PersistenceManager.LoadGlobalFile<GameplayOptionsData>(null);
            Assert.False(saved.screenShake);
            Assert.True(saved.subWeaponCombo && saved.damagePopup && saved.gamepadVibration);
            Assert.False(raised.screenShake);
        }

        [Fact]
        public void SavedGameplayOptionsApplyWhenTheGameStartsAndThoseSavedOnCloseApplyThen()
        {
            PersistenceManager.SaveGlobalFile(new GameplayOptionsData { subWeaponCombo = false, damagePopup = false, screenShake = false });
            typeof(GameplayOptions).GetMethod("Init", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            var damagePopup = scene.Make<TextPopup>();
            damagePopup.gameObject.SetActive(false);

            new GameplayReferences().Set("damagePopup", damagePopup).PlayerDamagePopup(Vector3.zero, "5", DamageType.Poison);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<TextPopup>());
            Assert.False(PlayerInputs.SubWeaponCombo || Shaker.ShakeActive);

            var settings = scene.Make<UIManager>().Get<Settings>("settings");
            settings.OpenSettings(() => { });
            settings.Get<GameplaySettings>("gameplaySettings").OnSetScreenShake(1);
            settings.OnCloseSettings();
            Assert.True(Shaker.ShakeActive);
            Assert.False(PlayerInputs.SubWeaponCombo);
        }

        [Fact]
        public void ItemPopupBlocksThePlayersInputUntilItsFadeOutEnds()
        {
            var popup = scene.Make<FullPopup>();
            var animator = popup.Get<Animator>("animator");
            bool closed = false;
            popup.OnClose += () => closed = true;

            popup.RequestMessage(ScriptableObject.CreateInstance<PotionItemData>());
            Assert.Equal(string.Empty, popup.Get<TMP_Text>("relicPower").text);
            UIScene.Tap("UI/Submit");
            Assert.Equal("FadeIn", animator.CurrentState);
            popup.OnFadeInEnd();
            UIScene.Tap("UI/Submit");
            Assert.Equal("FadeOut", animator.CurrentState);
            Assert.False(PlayerReference.InputActive);

            popup.OnFadeOutEnd();
            Assert.True(PlayerReference.InputActive && closed);
            Assert.False(popup.gameObject.activeSelf);
        }

        [Fact]
        public void HoldingSkipFillsTheIconWithTheTimeHeldAndSkipsTheCutsceneAtTheSkipTime()
        {
            var cutscenes = scene.Make<CutsceneManager>();
            var timeline = ScriptableObject.CreateInstance<TimelineAsset>();
            timeline.CreateTrack<MarkerTrack>().CreateMarker<Timeline.GameEventInvoker.GameEventMarker>(10);
            var director = scene.Make<PlayableDirector>();
            director.playableAsset = timeline;
            bool skipped = false;
            var onSkip = cutscenes.Get<GameEvent>("onCutsceneSkip");
            onSkip += () => skipped = true;
            float InCutscene() { RuntimeManager.StudioSystem.getParameterByName("InCutscene", out float value); return value; }

            cutscenes.PlayCutscene(new CutsceneRequest(director, FadeType.Hard, FadeType.Hard));
            Assert.False(PlayerReference.InputActive);
            Assert.Equal(1f, InCutscene());
            InputSystem.FindAction("UI/SkipCutscene").Press();
            EngineLoop.Run(0.5f);
            Assert.Equal(0.5f, cutscenes.Get<Image>("skipIcon").fillAmount, 2);
            Assert.False(skipped);

            EngineLoop.Run(0.6f);
            InputSystem.FindAction("UI/SkipCutscene").Release();
            Assert.True(skipped);
            EngineLoop.Run(0.2f);
            Assert.True(PlayerReference.InputActive);
            Assert.Equal(0f, InCutscene());
            Assert.True(Time.time < 2f);
        }

        [Fact]
        public void StoredVideoAndAudioOptionsApplyOnLoadAndAChangeAppliesAtOnceAndIsSaved()
        {
            PersistenceManager.SaveGlobalFile(new VideoOptionsData { resolutionWidth = 1280, resolutionHeight = 720, fullScreen = false, vSync = 0 });
            PersistenceManager.SaveGlobalFile(new AudioOptionsData { masterVolume = 4 });
            var settings = scene.Make<UIManager>().Get<Settings>("settings");
            var audio = settings.Get<AudioSettings>("audioSettings");
            var master = audio.Get<NavigatorInt>("masterNavigator");
            master.Get<UnityEvent<int>>("onValueChanged").AddListener(audio.OnSetMasterVolume);
            float MasterVolume() { RuntimeManager.GetBus("bus:/").getVolume(out float volume); return volume; }

            settings.Get<VideoSettings>("videoSettings").LoadVideoSettings();
            Assert.Equal((1280, 720, false, 0), (Screen.width, Screen.height, Screen.fullScreen, QualitySettings.vSyncCount));
            Assert.Equal(0.4f, MasterVolume(), 3);
            Assert.Equal("4", master.Get<TMP_Text>("valueText").text);

            settings.OpenSettings(() => { });
            master.Select();
            UIScene.MoveSelected(MoveDirection.Right);
            Assert.Equal(0.5f, MasterVolume(), 3);
            settings.OnCloseSettings();
            Assert.Equal(5f, PersistenceManager.LoadGlobalFile<AudioOptionsData>(null).masterVolume);
        }

        [Fact]
        public void SelectingAListItemBelowTheViewScrollsTheContentJustEnoughToShowIt()
        {
            var scroll = scene.Make<AutoScroll>();
            ((RectTransform)scroll.Get<ScrollRect>("scrollRect").transform).sizeDelta = new Vector2(100, 100);
            var item = scene.Make<AutoScrollItem>();
            item.transform.SetParent(scroll.Content, false);
            ((RectTransform)item.transform).sizeDelta = new Vector2(100, 20);
            item.transform.localPosition = new Vector3(0, -100);
            item.Setup(scroll);

            item.gameObject.AddComponent<Button>().Select();

            Assert.Equal(-40f, item.transform.position.y, 3);
        }
    }
}
