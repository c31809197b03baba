using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElraTor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static ConsolePlayer.Build;

namespace ConsolePlayer
{
    // The eSports add-on's prefabs and scene objects beyond what the loader fills: the games among the programs, the
    // scene visuals, the arena's stage, the screen fade, the phone's apps, the onboarding pop-up's button and the
    // difficulty menu's toggles and Continue button.
    internal static partial class Scenes
    {
        // The teams of a league table, the teams a league offers to join, a team's budget rating, the stage's tables, the
        // eSports workshop's delivery benches.
        const int LeagueTeams = 8, TeamChoices = 3, BudgetIcons = 5, StageTables = 5, DeliveryBenches = 3;

        // The games of the add-on's table as programs: each with its minimum specs (the `<id>_min` rows of the program
        // requirements) and its window.
        static void EsportsGames(Transform programs)
        {
            foreach (string id in Ids("Esports/Games"))
            {
                Add<OSProgramDesc>(id, programs, d =>
                {
                    d.m_id = id;
                    d.m_minSpecs = id + "_min";
                    d.m_gbMem = 0.5f;
                    d.m_installTime = 2;
                    d.m_panel = Prefab("Prefabs/Apps/" + id, panel => Add<EsportsGameApp>(panel, app => Set(app, "m_gameID", id)));
                });
            }
        }

        // The ids of one of the add-on's tables.
        static IEnumerable<string> Ids(string table)
        {
            HTMLTableReader reader = new HTMLTableReader(Table(table));
            int column = reader.m_columns.IndexOf("Id");
            while (column >= 0 && reader.NextRow())
            {
                yield return reader.GetColumn(column);
            }
        }

        // The eSports workshop's further delivery benches: the players' finished PCs stay on theirs until the week ends,
        // so each of the week's PCs (the two players' and a side job's) has its own.
        static void EsportsDeliveryBenches()
        {
            for (int i = 2; i <= DeliveryBenches; i++)
            {
                Bench("deliveryBench" + i, BenchSlot.Type.DELIVERY).transform.parent.position = new Vector3(4f + 1.5f * (i - 1), 0f, -4f);
            }
        }

        // What the prefab of a component holds once the loader has filled it.
        internal static void Filled(Component c)
        {
            switch (c)
            {
                case EsportsStoryDLC story:
                    SceneVisuals(story, SceneManager.GetActiveScene().name == EsportsStoryDLC.c_arenaSceneName);
                    // the HUD's cash and likes
                    Add<LikesAndMoney>("likesAndMoney");
                    break;
                case ArenaManager arena:
                    arena.m_arenaLitterRootObject = Obj("litter", arena.transform);
                    break;
                case ScreenFadeManager fade:
                    // clear until a fade starts, then to black and back along a straight line
                    ((CanvasGroup)Get(fade, "m_canvasGroup")).alpha = 0f;
                    Set(fade, "m_fadeCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
                    break;
                case MobilePhone phone:
                    PhoneApps(phone);
                    break;
                case OnboardingUI popUp:
                    popUp.gameObject.SetActive(false);
                    Button("onboardingOK", popUp.transform, popUp.Dismiss, "OK");
                    break;
                case DifficultySettingsEntry entry:
                    // the toggle named after its setting (timer, postage, budget, objectives)
                    entry.m_toggle.name = entry.name.Replace("Setting", "");
                    break;
                case DifficultySettingsMenu menu:
                    Button("continue", menu.transform, menu.OnContinuePressed, "Continue");
                    break;
            }
        }

        // The scene's visuals that the story sets up each day: the arena's (its stage tables, the rival's side, the
        // full-time screen) or the workshop's, with blank materials.
        static void SceneVisuals(EsportsStoryDLC story, bool arena)
        {
            SceneVisualsBase visuals;
            if (arena)
            {
                ExtendedWorkStation[] tables = null;
                World(() =>
                {
                    // the stage's tables, each a workbench with its monitor
                    tables = Enumerable.Range(0, StageTables).Select(i => StageTable(i)).ToArray();
                    Add<EsportsSpawnPosition>("workshopSpawn");
                });
                Set(story, "m_stageWorkstations", tables);
                visuals = Add<ArenaSceneVisuals>("ArenaSceneVisuals", null, v =>
                {
                    Transform[] rivals = Enumerable.Range(0, StageTables).Select(i => Obj("rivalTable" + (i + 1), v.transform).transform).ToArray();
                    Add<ArenaStageTableSetUp>(v.gameObject, s =>
                    {
                        // for n players the first n tables of each side stand on the stage
                        s.m_otherTeamTables = rivals;
                        s.m_tableLocatorsPerCompetitorCount = Locators(v.transform, "ours");
                        s.m_otherTeamTableLocatorsPerCompetitorCount = Locators(v.transform, "theirs");
                        Set(v, "m_setupTables", s);
                    });
                    // the full-time screen (shown at full time): the score, the league table and its podium
                    Set(v, "m_fullTimeAnimation", Add<ArenaFullTimeAnimation>("fullTime", v.transform, f =>
                    {
                        Transform shown = Obj("animationRoot", f.transform, false).transform;
                        Set(f, "m_animationRoot", shown.gameObject);
                        Set(f, "m_ourTeamName", Text("ourTeam", shown));
                        Set(f, "m_score", Text("score", shown));
                        Set(f, "m_rivalName", Text("rival", shown));
                        Set(f, "m_leagueTable", LeagueTable("leagueTable", shown));
                        Set(f, "m_podiumLogos", Enumerable.Range(0, 3).Select(i => Add<RawImage>("podiumLogo" + (i + 1), shown)).ToArray());
                        Set(f, "m_podiumTexts", Enumerable.Range(0, 3).Select(i => Text("podium" + (i + 1), shown)).ToArray());
                        Set(f, "m_nextWeekRoot", Obj("nextWeekRoot", shown, false));
                        Set(f, "m_arenaParticles", Add<ArenaParticles>("particles", f.transform, p => Sounds(p)));
                        Sounds(f);
                    }));
                    Set(v, "m_backstageScreens", new[] { Add<ArenaBackstageScreen>("backstageScreen", v.transform) });
                    Set(story, "m_arenaFullTimeAnimation", Get(v, "m_fullTimeAnimation"));
                    // the backstage at half time
                    Set(story, "m_arenaHalfTimeBackstageAnimation", Add<ArenaHalfTimeBackstageAnimation>("interval", v.transform, a =>
                    {
                        Set(a, "m_root", Obj("root", a.transform));
                        Text("text", ((GameObject)Get(a, "m_root")).transform, "Interval");
                    }));
                });
            }
            else
            {
                GiftDisplayCase displayCase = null;
                World(() => displayCase = DisplayCase());
                visuals = Add<WorkshopSceneVisuals>("WorkshopSceneVisuals", null, v => v.m_displayCase = displayCase);
            }
            foreach (FieldInfo f in visuals.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Concat(typeof(SceneVisualsBase).GetFields(BindingFlags.Instance | BindingFlags.NonPublic)).Where(f => f.FieldType == typeof(Material)))
            {
                f.SetValue(visuals, new Material((Shader)null) { name = f.Name });
            }
            Set(story, "m_sceneVisuals", visuals);
        }

        // A stage table: a workbench whose bench is built as its furniture (the story builds all of a scene's furniture
        // each day), while the table and its peripherals stand from the start, where a save's peripherals find them.
        // The saves keep the benches' PCs and the furniture by their place in the order of their names, so the stage's
        // come after the backstage's, which are as in the workshop.
        static ExtendedWorkStation StageTable(int i)
        {
            ExtendedWorkStation table = Workbench<ExtendedWorkStation>("stageTable" + (i + 1), PerifBenchID.ESportsDLC_StageTable1 + i);
            // a spilled drink on the desk (mopped up with the sponge), shrinking as it is cleaned, and where it lands
            Set(table, "m_cleanPrefab", Prefab<ClickToCleanObject>("Prefabs/Spill", spill =>
            {
                spill.gameObject.AddComponent<BoxCollider>();
                Set(spill, "m_scaleRoot", Obj("puddle", spill.transform).transform);
                Set(spill, "m_scaleCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
            }));
            Set(table, "m_cleanUpSpawnTransform", Obj("spill", table.transform).transform);
            Add<BuildFurniture>("workbench" + (i + 3), null, f =>
            {
                f.m_furnitureId = "WORKBENCH";
                f.m_target = table.m_slot.transform.parent.gameObject;
                f.m_visuals = Obj("visuals", table.transform);
            });
            return table;
        }

        // The workshop's display case of the gifts: one for each competitor of the table (`<id>_Gift`, the name it is
        // known by), and the bronze, silver and gold watches of each of the last league's managers; each shows once
        // given.
        static GiftDisplayCase DisplayCase()
        {
            return Add<GiftDisplayCase>("displayCase", null, c =>
            {
                Set(c, "m_allCompetitorGifts", Ids("Esports/Competitors").Select(id => Interactable(Add<EsportsGift>(id + "_Gift", c.transform, g =>
                {
                    MeshRenderer model = g.gameObject.AddComponent<MeshRenderer>();
                    model.sharedMaterial = new Material(Shader.Find("Standard"));
                    Set(g, "m_renderer", model);
                    g.m_interactionVisuals = g.gameObject;
                }))).ToArray());
                foreach (string team in new[] { "A", "B", "C", "D", "E" })
                {
                    Set(c, "m_watchesTeam" + team, Add<EsportsGiftWatchesForTeam>("watchesTeam" + team, c.transform, w =>
                    {
                        foreach (string watch in new[] { "bronze", "silver", "gold" })
                        {
                            Set(w, "m_" + watch + "Watch", Interactable(Add<EsportsGiftWatch>(watch + "Watch", w.transform, x => x.m_interactionVisuals = x.gameObject)));
                        }
                    }));
                }
            });
        }

        static ArenaStageTableSetUp.TableLocators[] Locators(Transform parent, string side)
        {
            return Enumerable.Range(1, StageTables).Select(n =>
            {
                Transform[] spots = Enumerable.Range(0, StageTables).Select(i => i < n ? Obj(side + n + "_" + (i + 1), parent).transform : null).ToArray();
                return new ArenaStageTableSetUp.TableLocators { m_table1 = spots[0], m_table2 = spots[1], m_table3 = spots[2], m_table4 = spots[3], m_table5 = spots[4] };
            }).ToArray();
        }

        // Every sound of a component: one blank sound.
        static void Sounds(Component c)
        {
            Transform sound = Obj("sound", c.transform).transform;
            Obj("source", sound).AddComponent<AudioSource>();
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Where(f => f.FieldType == typeof(Transform)))
            {
                f.SetValue(c, sound);
            }
        }

        static MobilePhoneAppSportsLeagueTable LeagueTable(string name, Transform parent)
        {
            return Add<MobilePhoneAppSportsLeagueTable>(name, parent, t =>
            {
                Set(t, "m_leagueTableEntries", Enumerable.Range(0, LeagueTeams).Select(i => Add<MobilePhoneAppSportsLeagueTableEntry>("row" + (i + 1), t.transform)).ToArray());
                Button("previousLeague", Obj("prevButtonRoot", t.transform).transform, t.OnPrevButton, "Previous");
                Button("nextLeague", Obj("nextButtonRoot", t.transform).transform, t.OnNextButton, "Next");
                Set(t, "m_prevButtonRoot", t.transform.Find("prevButtonRoot").gameObject);
                Set(t, "m_nextButtonRoot", t.transform.Find("nextButtonRoot").gameObject);
            });
        }

        // The phone's home screen: an icon per app (Messenger, LikedIn, Sports, Settings), the home and back buttons.
        static void PhoneApps(MobilePhone phone)
        {
            Transform t = phone.transform;
            MobilePhoneAppBase[] apps = { Messenger(t), LikedIn(t), Sports(t), App<MobilePhoneAppSettings>("Settings", t, (app, ui) =>
            {
                app.m_phoneMuteToggle = Add<Toggle>("sound", ui);
                app.m_phoneMuteToggle.onValueChanged.AddListener(app.OnMuteChange);
                app.m_phoneVibrateToggle = Add<Toggle>("vibrate", ui);
                app.m_phoneVibrateToggle.onValueChanged.AddListener(app.OnVibrateChange);
            }) };
            Set(phone, "m_apps", apps);
            for (int i = 0; i < apps.Length; i++)
            {
                int index = i;
                Button(apps[i].name.Replace("App", ""), t, () => phone.OnAppIconPressed(index));
            }
            Button("home", t, phone.OnHomeButtonPressed, "Home");
            Set(phone, "m_backButtonRoots", new[] { Button("phoneBack", t, phone.OnBackButtonPressed, "Back").gameObject });
        }

        // An app: its page (shown while it is open) and its badge on the home screen.
        static T App<T>(string name, Transform phone, System.Action<T, Transform> page) where T : MobilePhoneAppBase
        {
            return Add<T>(name + "App", phone, app =>
            {
                GameObject ui = Obj(name + "Page", app.transform, false);
                Set(app, "m_uiRoot", ui);
                page(app, ui.transform);
            });
        }

        static MobilePhoneAppMessenger Messenger(Transform phone)
        {
            return App<MobilePhoneAppMessenger>("Messenger", phone, (app, ui) =>
            {
                Set(app, "m_emojiSprites", new Sprite[3]);
                Set(app, "m_conversationList", Add<MobilePhoneAppMessengerConversationList>("conversations", ui, list =>
                {
                    GameObject root = Obj("uiRoot", list.transform);
                    Set(list, "m_uiRoot", root);
                    ScrollRect scroll = Scroll("scrollRect", root.transform);
                    Set(list, "m_scrollRect", scroll);
                    Set(list, "m_contentRoot", scroll.content);
                    Set(list, "m_conversationListPrefab", Prefab<MobilePhoneAppMessengerConversationListEntry>("Prefabs/ConversationListEntry", e =>
                    {
                        // the thread's title first (a click on it opens the conversation)
                        Set(e, "m_participantsLabel", Text("participants", e.transform));
                        Set(e, "m_thumbsIcons", new[] { Add<Image>("thumb", e.transform) });
                        OnClick(Add<Button>(e.gameObject), e.OnOpenButtonClicked);
                    }));
                }));
                Set(app, "m_singleConversation", Add<MobilePhoneAppMessengerSingleConversation>("conversation", ui, conversation =>
                {
                    Transform c = Obj("uiRoot", conversation.transform).transform;
                    Set(conversation, "m_uiRoot", c.gameObject);
                    Set(conversation, "m_otherPersonTypingRoot", Add<MobilePhoneAppMessengerSingleConversationTypingIndicator>("typing", c));
                    Set(conversation, "m_conversationItemPrefab", Prefab<MobilePhoneAppMessengerSingleConversationItem>("Prefabs/ConversationItem", item =>
                    {
                        Set(item, "m_otherPersonName", Text("from", item.transform));
                        Set(item, "m_thumbsIcons", new[] { Add<Image>("thumb", item.transform) });
                    }));
                    ScrollRect scroll = Add<ScrollRect>("messages", c);
                    scroll.viewport = (RectTransform)Obj("viewport", scroll.transform).transform;
                    scroll.content = (RectTransform)Obj("content", scroll.viewport).transform;
                    Set(conversation, "m_scrollRect", scroll);
                    Set(conversation, "m_contentRoot", scroll.content);
                    // the player's answers (an emoji each)
                    GameObject replies = Obj("replies", c);
                    Set(conversation, "m_replyButtonsRoot", replies);
                    for (int i = 0; i < 3; i++)
                    {
                        int index = i;
                        Button("reply" + (i + 1), replies.transform, () => conversation.OnReplyButtonPressed(index), "Reply " + (i + 1));
                    }
                }));
            });
        }

        static MobilePhoneLikedIn LikedIn(Transform phone)
        {
            return App<MobilePhoneLikedIn>("LikedIn", phone, (app, ui) =>
            {
                app.m_leagueLikes = Text("leagueLikes", ui);
                app.m_totalLikes = Text("totalLikes", ui);
                foreach (string banner in new[] { "bannerInProgress", "bannerChooseTeam", "popUpNoChoice", "popUpFinalLeague" })
                {
                    Set(app, "m_" + banner, Obj(banner, ui));
                }
                app.m_teamEntries = Enumerable.Range(0, TeamChoices).Select(i => Add<MobilePhoneLikedInTeamEntry>("team" + (i + 1), ui, e =>
                {
                    // the team's name on the button that picks it
                    Button select = Button("select", e.transform, e.OnSelectClick, "");
                    Set(e, "m_selectButton", select);
                    Set(e, "m_teamName", select.GetComponentInChildren<Text>(true));
                    Set(e, "m_budgetIcons", Enumerable.Range(0, BudgetIcons).Select(b => Obj("budget" + (b + 1), e.transform)).ToArray());
                })).ToArray();
                Set(app, "m_chooseTeam", Add<MobilePhoneLikedInChooseTeam>("chooseTeam", ui, choose =>
                {
                    Button("accept", choose.transform, choose.OnAcceptPressed, "Accept");
                    Button("decline", choose.transform, choose.OnDeclinePressed, "Decline");
                }));
                // the welcome to the new team, with its button that confirms the move
                Animator welcome = Add<Animator>("acceptAnim", ui);
                welcome.gameObject.SetActive(false);
                Set(app, "m_acceptAnimAnimator", welcome);
                Set(app, "m_acceptAnimLogo", Add<RawImage>("logo", welcome.transform));
                Button("finalAccept", welcome.transform, app.OnFinalAcceptButton, "Join");
            });
        }

        static MobilePhoneAppSports Sports(Transform phone)
        {
            return App<MobilePhoneAppSports>("Sports", phone, (app, ui) =>
            {
                GameObject home = Obj("sportsHome", ui);
                Set(app, "m_homeScreen", home);
                Button("teams", home.transform, app.OnTeamsButtonPressed, "Teams");
                Button("leagues", home.transform, app.OnLeaguesButtonPressed, "Leagues");
                Button("games", home.transform, app.OnGamesButtonPressed, "Games");
                Set(app, "m_leagueScreen", LeagueTable("league", ui));
                Set(app, "m_teamsScreen", Add<MobilePhoneAppSportsTeamList>("teamList", ui, list =>
                {
                    Set(list, "m_teamEntry", Add<MobilePhoneAppSportsTeamEntry>("team", list.transform));
                    Set(list, "m_prevButton", Button("previousTeam", list.transform, list.OnPrevButtonPress, "Previous").gameObject);
                    Set(list, "m_nextButton", Button("nextTeam", list.transform, list.OnNextButtonPress, "Next").gameObject);
                    Set(list, "m_pageIndicator", Add<MobilePhoneAppPageIndicator>("pages", list.transform));
                }));
                Set(app, "m_gamesScreen", Add<MobilePhoneAppSportsGameList>("gameList", ui, list =>
                {
                    Set(list, "m_gameEntry", Add<MobilePhoneAppSportsGameEntry>("game", list.transform));
                    Set(list, "m_prevButton", Button("previousGame", list.transform, list.OnPrevButtonPress, "Previous").gameObject);
                    Set(list, "m_nextButton", Button("nextGame", list.transform, list.OnNextButtonPress, "Next").gameObject);
                    Set(list, "m_pageIndicator", Add<MobilePhoneAppPageIndicator>("pages", list.transform));
                }));
            });
        }
    }
}
