using System.Linq;
using System.Reflection;
using Rewired;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the start's own scenes and drives them through the stand-in frame loop, with the random seeded so runs repeat
public class GameTests
{
    /// <summary>
    /// Selector positions the pause tests expect: Pause2 after one step down from the first entry,
    /// then Pause1 again after one more step, so the selector wraps.
    /// </summary>
    private static readonly Vector3 Pause1 = new Vector3(-4, 1), Pause2 = new Vector3(-4, -1);

    // The main menu with its player count panel started, and joysticks plugged in before it
    private static void Menu(int joysticks = 0)
    {
        Program.Boot();
        UnityEngine.Random.InitState(1);
        for (int i = 0; i < joysticks; i++)
            Program.Run("connect");
        Program.Run("x");
        Program.Run("");
    }

    // A match of that many players, chosen on the menu with a joystick for each player past two
    private static void Match(int players = 2)
    {
        // Two players share the keyboard, so Match(3) plugs in one joystick and Match() plugs in
        // none.
        Menu(players - 2);
        Program.Run("click " + players);
        Program.Run("");
    }

    private static T[] All<T>() where T : Object { return Resources.FindObjectsOfTypeAll<T>(); }
    /// <summary>
    /// Finds a player by PlayerId, not scene order; First throws once that player is gone, so
    /// removal is checked through All instead.
    /// </summary>
    private static GameObject Player(int id) { return All<PlayerStatus>().First(p => p.PlayerId == id).gameObject; }
    private static Player Input(int id) { return ReInput.players.GetPlayer(id); }
    /// <summary>
    /// Keeps only Text objects whose name starts with Player, giving one slot per player label,
    /// left empty when that player is unused.
    /// </summary>
    private static string[] Labels() { return All<Text>().Where(t => t.gameObject.name.StartsWith("Player")).Select(t => t.text).ToArray(); }
    /// <summary>
    /// Buttons are indexed by count minus two, so ButtonColor(3) reads the label colour on the
    /// second button's own object.
    /// </summary>
    private static Color ButtonColor(int players) { return All<Button>()[players - 2].GetComponent<Text>().color; }
    /// <summary>
    /// Child 0 of a player holds the orbit and child 1 the lifebar; any part name other than Orbit
    /// reads the lifebar.
    /// </summary>
    private static SpriteRenderer Sprite(int id, string part) { return Player(id).transform.GetChild(part == "Orbit" ? 0 : 1).GetComponent<SpriteRenderer>(); }

    // Places the first asteroid at an offset from a player, with a heading in radians and a speed
    private static AsteroidMovement Asteroid(int id, float dx, float heading, float speed)
    {
        // A fresh match may have no asteroid yet, so empty steps run until one exists.
        while (All<AsteroidMovement>().Length == 0)
            Program.Run("");
        AsteroidMovement asteroid = All<AsteroidMovement>()[0];
        // Only x is offset, so the asteroid sits dx units right of the player at the same height.
        asteroid.transform.position = Player(id).transform.position + new Vector3(dx, 0);
        asteroid.SetMoveDirection(heading);
        asteroid.SetSpeed(speed);
        return asteroid;
    }

    // An asteroid of the owner's reaches the target player at that speed
    private static AsteroidStatus Hit(int owner, int target, float speed)
    {
        // Placed on the target with no offset and heading 0, so the step below brings the contact.
        AsteroidStatus asteroid = Asteroid(target, 0, 0, speed).GetComponent<AsteroidStatus>();
        asteroid.SetAsteroidControlled(owner, Color.white);
        Program.Run("");
        return asteroid;
    }

    [Fact]
    public void TitleShowsThePlayerCountPanelOnAButton()
    {
        Program.Boot();
        Program.Run("connect");
        Program.Run("j1:left");
        Assert.False(All<MenuController>()[0].gameObject.activeInHierarchy);
        Program.Run("j1:a");
        Assert.True(All<MenuController>()[0].gameObject.activeInHierarchy);
        Assert.False(All<PressAnyKey>()[0].gameObject.activeInHierarchy);
    }

    [Fact]
    public void JoysticksGoToTheFirstFreePlayersAndUnlockTheButtons()
    {
        Menu(1);
        Assert.Equal(1, Input(0).controllers.joystickCount);
        Assert.False(Input(0).controllers.hasKeyboard);
        Assert.True(All<Button>()[1].interactable);
        Assert.False(All<Button>()[2].interactable);
        Program.Run("connect");
        Assert.Equal(1, Input(1).controllers.joystickCount);
        Assert.True(All<Button>()[2].interactable);
        Program.Run("select 4");
        Assert.Equal(new[] { "Player 1 - Joystick", "Player 2 - Joystick", "Player 3 - Keyboard 1", "Player 4 - Keyboard 2" }, Labels());
        Program.Run("w");
        Assert.Equal(new[] { 1f, 0f }, new[] { Input(2).GetAxis("VerticalMove"), Input(3).GetAxis("VerticalMove") });
        Program.Run("up");
        Assert.Equal(new[] { 0f, 1f }, new[] { Input(2).GetAxis("VerticalMove"), Input(3).GetAxis("VerticalMove") });
    }

    [Fact]
    public void ClickingACountStoresItAndLoadsTheGameWithThatManyPlayers()
    {
        Menu(1);
        Program.Run("click 3");
        Assert.Equal(3, PlayerPrefs.GetInt("NumberOfPlayers", 0));
        Assert.Equal(3, MatchManager.Instance.AllPlayers.Length);
        Assert.False(Player(3).activeInHierarchy);
    }

    [Fact]
    public void MatchStartsWithTheChosenPlayersAndFadingLifebars()
    {
        Match();
        Assert.Equal(new[] { 0, 1 }, MatchManager.Instance.AllPlayers.Select(p => p.GetComponent<PlayerStatus>().PlayerId));
        Assert.False(Player(2).activeInHierarchy);
        Assert.Equal(new Color(0, 1, 0, 1), Sprite(1, "Lifebar").color);
        Program.Run("180");
        Assert.Equal(new Color(0, 1, 0, 0.25f), Sprite(1, "Lifebar").color);
    }

    [Fact]
    public void MovementGoesAtSpeedAndStopsAtTheOrbitAndTheEdge()
    {
        Match();
        Program.Run("d");
        // One frame of d is expected to move player 0 from x -10 by speed 20 times 1/60 s, about
        // 0.333.
        Assert.Equal(-10f + 20f / 60, Player(0).transform.position.x, 3);
        Program.Run("60 d");
        // Sixty frames would carry it 20 units, well past x 4, so it is expected to stop within
        // one frame's step below 4.
        Assert.InRange(Player(0).transform.position.x, 4f - 20f / 60, 4f);
        Program.Run("120 a");
        // Moving left it is expected to stop at the edge near -16.78, again within one step.
        Assert.InRange(Player(0).transform.position.x, -16.78f, -16.78f + 20f / 60);
    }

    [Fact]
    public void AsteroidsComeInMoveTurnAndBendTowardAnOrbit()
    {
        Match();
        AsteroidMovement asteroid = All<AsteroidMovement>().Single();
        Vector3 position = asteroid.transform.position;
        Program.Run("");
        Assert.NotEqual(position.x, asteroid.transform.position.x);
        // A single frame is expected both to move the asteroid and to turn it.
        Assert.NotEqual(0f, asteroid.transform.eulerAngles.z);
        // Two units right of player 0 at x -8, heading PI/2 (straight up) at speed 5; ten frames
        // later it is expected in that orbit's list and pulled left past -8.
        Asteroid(0, 2, Mathf.PI / 2, 5);
        Program.Run("10");
        Assert.Contains(asteroid.gameObject, Player(0).transform.GetChild(0).GetComponent<OrbitController>().Asteroids);
        Assert.True(asteroid.transform.position.x < -8f);
    }

    [Fact]
    public void AbilitiesSlowAndSpeedUpTheOrbitsAsteroidsAndSpeedingUpClaims()
    {
        Match();
        AsteroidMovement asteroid = Asteroid(0, 2, Mathf.PI / 2, 10);
        // g is expected to speed the asteroid from 10 to 10.09, claim it for player 0 and tint it
        // (0, 0.5, 1).
        Program.Run("g");
        Assert.Equal("orbit-fast", Sprite(0, "Orbit").sprite.name);
        Assert.Equal(10.09f, asteroid.Speed, 3);
        Assert.Equal(0, asteroid.GetComponent<AsteroidStatus>().AsteroidControlled);
        Assert.Equal(new Color(0, 0.5f, 1), asteroid.GetComponent<SpriteRenderer>().color);
        // A frame without g is expected to reset the orbit sprite and the asteroid's ability flag.
        Program.Run("");
        Assert.Equal("orbit", Sprite(0, "Orbit").sprite.name);
        Assert.False(asteroid.AbilityAffected);
        Program.Run("f");
        Assert.Equal("orbit-slow", Sprite(0, "Orbit").sprite.name);
        Assert.True(asteroid.Speed < 10.09f);
    }

    [Fact]
    public void OwnedAsteroidHurtsAnotherPlayerShowsTheHitAndIsGone()
    {
        Match();
        AsteroidStatus asteroid = Hit(0, 1, 30);
        // Uses the stub's == operator, which treats a destroyed object as null, so this checks the
        // asteroid was destroyed.
        Assert.True(asteroid == null);
        Assert.Equal(1.4f, Player(1).transform.GetChild(1).localScale.x, 3);
        Assert.Equal(Color.yellow, Sprite(1, "Lifebar").color);
        TextMesh hit = All<TextMesh>().Single();
        // The hit text shows 30, the speed used, at font size 50.
        Assert.Equal(new object[] { "30", 50 }, new object[] { hit.text, hit.fontSize });
        float y = hit.transform.position.y;
        Program.Run("");
        Assert.True(hit.transform.position.y > y);
        // Thirty more frames are expected to remove the hit text.
        Program.Run("30");
        Assert.Empty(All<TextMesh>());
    }

    [Fact]
    public void DeadPlayersLeaveAndTheLastOneWins()
    {
        Match(3);
        // Speed 100 is expected to kill player 2 outright, removing it from AllPlayers and from
        // the scene.
        Hit(0, 2, 100);
        Assert.Equal(2, MatchManager.Instance.AllPlayers.Length);
        Assert.DoesNotContain(All<PlayerStatus>(), p => p.PlayerId == 2);
        Assert.False(MatchManager.Instance.GameOver);
        Hit(0, 1, 100);
        Assert.True(MatchManager.Instance.GameOver);
        Assert.Equal("Player 1 wins!", All<Text>().Single(t => t.gameObject.name == "WinnerText").text);
        // Damage after the match has ended is expected to set the lifebar's x scale to 2.
        Player(0).GetComponent<PlayerHealth>().GiveDamage(50);
        Assert.Equal(2f, Player(0).transform.GetChild(1).localScale.x);
        int asteroids = All<AsteroidMovement>().Length;
        Program.Run("180");
        // Once the game is over, 180 frames are expected to leave the asteroid count unchanged.
        Assert.Equal(asteroids, All<AsteroidMovement>().Length);
    }

    [Fact]
    public void PauseStopsTimeAndSoundAndBothWaysBackRestoreThem()
    {
        Match();
        AudioSource sound = All<AudioSource>().Single();
        Program.Run("escape");
        float time = Time.time;
        Program.Run("10");
        // While paused, timeScale is 0, the music is at 0.1 and Time.time stays frozen over 10
        // frames.
        Assert.Equal(new[] { 0f, 0.1f, time }, new[] { Time.timeScale, sound.volume, Time.time });
        // f on the first entry resumes, restoring both timeScale and volume.
        Program.Run("f");
        Assert.Equal(new[] { 1f, 1f }, new[] { Time.timeScale, sound.volume });
        Program.Run("escape");
        Program.Run("s");
        Assert.Equal(Pause2, All<PauseMenu>()[0].transform.GetChild(4).position);
        Program.Run("escape");
        Assert.Equal(new[] { 1f, 1f }, new[] { Time.timeScale, sound.volume });
        // Pausing again keeps the selector on the second entry, so f now leaves for the main menu,
        // with timeScale expected back at 1.
        Program.Run("escape");
        Program.Run("f");
        Assert.Single(All<MenuController>());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void JoystickPluggedInDuringAMatchGoesToAPlayer()
    {
        Match();
        Program.Run("connect");
        Program.Run("3 j1:right");
        // A joystick connected mid-match is expected to drive player 0: three frames of right move
        // it 3 × 20/60 = 1 unit from x -10.
        Assert.Equal(-10f + 3 * 20f / 60, Player(0).transform.position.x, 3);
    }

    [Fact]
    public void JoystickLeavingTheMenuFallsBackToTwoKeyboardPlayers()
    {
        Menu(1);
        Program.Run("select 3");
        // Unplugging the only joystick with 3 chosen drops back to two keyboard players, with the
        // 2 button yellow and the selector on it.
        Program.Run("disconnect");
        Assert.Equal(new[] { "Player 1 - Keyboard 1", "Player 2 - Keyboard 2", "", "" }, Labels());
        Assert.Equal(new[] { Color.yellow, Color.white }, new[] { ButtonColor(2), ButtonColor(3) });
        Assert.Equal(All<Button>()[0].transform.position, All<SelectorController>()[0].transform.position);
        Program.Run("w");
        Assert.Equal(1f, Input(0).GetAxis("VerticalMove"));
    }

    [Fact]
    public void ThreePlayersWithOneJoystickGetJoystickThenEachKeyboard()
    {
        Menu(1);
        Program.Run("select 3");
        Assert.Equal(new[] { "Player 1 - Joystick", "Player 2 - Keyboard 1", "Player 3 - Keyboard 2", "" }, Labels());
        // In one step the joystick moves player 0 vertically and d moves only player 1, since
        // player 2 uses Keyboard 2.
        Program.Run("j1:up d");
        Assert.Equal(new[] { 1f, 1f, 0f }, new[] { Input(0).GetAxis("VerticalMove"), Input(1).GetAxis("HorizontalMove"), Input(2).GetAxis("HorizontalMove") });
    }

    [Fact]
    public void SlowingStopsAtSpeedOneAndPutsThePullBackToDefault()
    {
        Match();
        AsteroidMovement asteroid = Asteroid(0, 2, Mathf.PI / 2, 1.05f);
        // abilityGravity is private, so it is read through reflection; 0.03 is the default the
        // test expects.
        FieldInfo pull = typeof(AsteroidMovement).GetField("abilityGravity", BindingFlags.Instance | BindingFlags.NonPublic);
        Program.Run("g");
        Assert.True((float)pull.GetValue(asteroid) > 0.03f);
        Program.Run("10 f");
        // From 1.05, ten frames of slowing are expected to stop at exactly speed 1 and put the
        // pull back to 0.03.
        Assert.Equal(new[] { 1f, 0.03f }, new[] { asteroid.Speed, (float)pull.GetValue(asteroid) });
    }

    [Fact]
    public void PlayerCannotSlowOrClaimAnotherPlayersAsteroid()
    {
        Match();
        AsteroidMovement asteroid = Asteroid(0, 2, Mathf.PI / 2, 10);
        asteroid.GetComponent<AsteroidStatus>().SetAsteroidControlled(1, Color.white);
        Program.Run("g");
        Program.Run("f");
        // With the asteroid owned by player 1, neither g nor f from player 0 changes its speed 10
        // or its owner.
        Assert.Equal(new[] { 10f, 1f }, new[] { asteroid.Speed, asteroid.GetComponent<AsteroidStatus>().AsteroidControlled });
    }

    [Fact]
    public void LifebarTurnsYellowAtExactly75AndRedAtExactly35()
    {
        Match();
        PlayerHealth health = Player(1).GetComponent<PlayerHealth>();
        health.GiveDamage(25);
        Assert.Equal(Color.yellow, Sprite(1, "Lifebar").color);
        // From 100 health, 25 damage leaves exactly 75 and 40 more leaves exactly 35, each
        // expected to reach its colour's threshold.
        health.GiveDamage(40);
        Assert.Equal(Color.red, Sprite(1, "Lifebar").color);
    }

    [Fact]
    public void PauseSelectorLockoutEndsWhileTimeIsStopped()
    {
        Match();
        Program.Run("escape");
        Program.Run("s");
        // Holding s for five frames is expected not to move the selector again while time is
        // stopped.
        Program.Run("5 s");
        Transform selector = All<PauseMenu>()[0].transform.GetChild(4);
        Assert.Equal(Pause2, selector.position);
        // After 12 more frames the lockout is expected to end even with timeScale 0, so s wraps
        // back to Pause1.
        Program.Run("12");
        Program.Run("s");
        Assert.Equal(Pause1, selector.position);
    }

    [Fact]
    public void LockedCountButtonIsIgnored()
    {
        Menu();
        Program.Run("select 3");
        // Without a joystick the 4 button is locked, so this click is expected to change nothing
        // and store no count.
        Program.Run("click 4");
        Assert.Equal(new[] { "Player 1 - Keyboard 1", "Player 2 - Keyboard 2", "", "" }, Labels());
        Assert.Single(All<MenuController>());
        Assert.Equal(0, PlayerPrefs.GetInt("NumberOfPlayers", 0));
    }
}
