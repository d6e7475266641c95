/*
 * Covers scene parts through a running World: sound settings, the room's ambience and hints, the
 * cat catalogue, the saved language, and Mom's dialog. It also covers the service center's data,
 * reference and tracking services, and small components for popups, background placement, sorting
 * and field injection. Nested helper types give the tracking and injection checks an object to
 * work with.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 16, 17, 23, 24, 26, 28 and 31: settings, the room, the catalogue, languages, services and small parts.</summary>
public class SceneComponentTests
{
    [Fact]
    public void Job16_SoundAndMusicSwitchOffAndStayOffAfterARestart()
    {
        using (World world = new World().PastTutorials().Start())
        {
            world.Tap("SettingButton");
            Assert.Equal("SoundButton: (button) [sound_on]", world.Under("SoundButton"));
            world.Tap("SoundButton");
            world.Tap("MusicButton");
            Assert.Equal("SoundButton: (button) [sound_off]", world.Under("SoundButton"));
            Assert.Equal("MusicButton: (button) [music_off]", world.Under("MusicButton"));
            world.Restart();
            // After the restart, both the music and the sound are muted at volume 1.
            Assert.Equal("Sound: music mountain (muted) at 1, sound - (muted) at 1", world.Under("Sound"));
            world.Tap("SettingButton");
            Assert.Equal("SoundButton: (button) [sound_off]", world.Under("SoundButton"));
        }
    }

    [Fact]
    public void Job17_TheRoomChangesTheAmbienceAndPausesHints()
    {
        using (World world = new World().PastTutorials(3, 4).Pref("HighestLevelCat", 14).Cats(1, 1).Start())
        {
            world.Tap("HomeButton");
            // Entering the room switches to the room music at 0.7 and shows the story line for the
            // level 14 cat.
            Assert.StartsWith("Sound: music room at 0.7", world.Under("Sound"));
            Assert.Equal("StoryLine3Text: \"A level 14 cat! The whole lake knows your name now.\"", world.Under("StoryLine3Text"));
            // No hint appears in the room, even after 11 s. Back in the yard, a hint appears
            // within 10 s.
            world.Wait(11);
            Assert.False(world.Shows("Hint"));
            world.Tap("YardButton");
            Assert.StartsWith("Sound: music mountain at 1", world.Under("Sound"));
            world.Wait(10);
            Assert.True(world.Shows("Hint"));
        }
    }

    [Fact]
    public void Job23_TheCatCataloguePagesByLevelAndHidesLockedCats()
    {
        using (World world = new World().PastTutorials().Saved("PData", "{\"level\":2}").Start())
        {
            world.Tap("ShopButton");
            // Item #2 is Whiskers. The next page is level 3, which is still locked and shows WHO?.
            world.Tap("ShopItem#2/InfoButton");
            Assert.Equal("InfoName: \"Whiskers\"", world.Under("InfoName"));
            world.Tap("InfoNext");
            Assert.Equal("InfoName: \"WHO?\"", world.Under("InfoName"));
            Assert.Equal("InfoLevel: \"3\"", world.Under("InfoLevel"));
            Assert.True(world.Shows("InfoLock"));
            world.Tap("InfoPrev");
            world.Tap("InfoPrev");
            Assert.Equal("InfoName: \"Tabby\"", world.Under("InfoName"));
            // Paging back from Tabby stays on level 1.
            world.Tap("InfoPrev");
            Assert.Equal("InfoLevel: \"1\"", world.Under("InfoLevel"));
        }
    }

    [Fact]
    public void Job24_TextsShowInTheChosenLanguageAfterARestart()
    {
        using (World world = new World().PastTutorials().Start())
        {
            // The chosen language is set before the restart and is still in use afterwards.
            LanguageManager.Instance.SetCurrentLanguage(LanguageManager.Language.Vietnamese);
            world.Restart();
            world.Tap("SettingButton");
            Assert.Equal("SettingTitle: \"CÀI ĐẶT\"", world.Under("SettingTitle"));
        }
    }

    [Fact]
    public void Job26_TappingMomOpensHerDialog()
    {
        using (World world = new World().PastTutorials(3).Start())
        {
            world.Tap("HomeButton");
            world.Tap("Mom");
            Assert.Equal("MomText: \"Take good care of the cats!\"", world.Under("MomText"));
            world.Tap("MomClose");
            Assert.False(world.Shows("MomText"));
        }
    }

    /// <summary>
    /// An empty ITracking implementation, used only as the tracking key.
    /// </summary>
    class Tracked : ITracking { }

    [Fact]
    public void Job28_ServicesHoldDataReferencesAndTrackingCallbacks()
    {
        using (World world = new World().PastTutorials().Start())
        {
            ServiceCenter center = Object.FindObjectOfType<ServiceCenter>();
            DataService data = world.Find("HUD").GetService<DataService>();
            // The HUD's DataService and the center's DataService are the same object.
            Assert.Same(center.GetService<DataService>(), data);
            data.GetSingleData<PlayerData>(DataKey.PLAYER_DATA).Gold = 777;
            data.SaveAll();
            Assert.Equal(777, (double)world.File("PData")["Gold"]);

            ObjectReferenceService references = center.GetService<ObjectReferenceService>();
            references.AddReference("hud", world.Find("HUD"));
            Assert.Same(world.Find("HUD"), references.GetObject<GameObject>("hud"));

            TrackingService tracking = center.GetService<TrackingService>();
            Tracked tracked = new Tracked();
            int calls = 0;
            System.Action callback = () => calls++;
            // Adding the same callback twice registers it twice, so one update gives 2 calls, and
            // two removals clear both.
            tracking.AddTracking(tracked, callback);
            tracking.AddTracking(tracked, callback);
            tracking.UpdateObject(tracked);
            Assert.Equal(2, calls);
            tracking.RemoveTracking(tracked, callback);
            tracking.RemoveTracking(tracked, callback);
            tracking.UpdateObject(tracked);
            Assert.Equal(2, calls);
        }
    }

    class Injected : MonoBehaviour
    {
        /// <summary>
        /// Fields marked GetComponent are filled by GetComponents.InJectComponent.
        /// </summary>
        [GetComponent] public SpriteRenderer sprite;
        [GetComponent] public Renderer renderer;
    }

    [Fact]
    public void Job31_SmallSceneComponentsDoTheirPart()
    {
        using (World world = new World().PastTutorials().Cats(1, 1).Start())
        {
            // ButtonClick opens the settings; PopupAnimation closes them when the close clip ends.
            world.Tap("SettingButton");
            // Host.Tap's result is expected to be null.
            Assert.Null(Host.Tap("SettingClose"));
            // At 0.1 s the close clip is still playing and the panel is still up; by 0.3 s it has
            // closed.
            Host.Wait(0.1f);
            Assert.True(world.Shows("SettingTitle"));
            Host.Wait(0.2f);
            Assert.False(world.Shows("SettingTitle"));

            // Background puts the rock at the screen's right edge; SortLayerSupport keeps z at y.
            Vector3 corner = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, Screen.height));
            // The rock sits 0.7 world units past the screen's right edge.
            Assert.Equal(corner.x + 0.7f, world.Find("Rock").transform.position.x, 3);
            Vector3 cat = world.Find("Spot1/Cat").transform.position;
            Assert.Equal(cat.y, cat.z, 3);

            // GetComponents fills [GetComponent] fields of a new object.
            GameObject go = new GameObject("Injected", typeof(SpriteRenderer), typeof(Injected));
            Object.FindObjectOfType<GetComponents>().InJectComponent(go);
            Assert.Same(go.GetComponent<SpriteRenderer>(), go.GetComponent<Injected>().sprite);
            // The Renderer field also receives the SpriteRenderer, since that is the object's only
            // Renderer.
            Assert.Same(go.GetComponent<SpriteRenderer>(), go.GetComponent<Injected>().renderer);
        }
    }
}
