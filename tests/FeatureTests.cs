/*
 * Checks each game feature end to end. Each test starts a scene with Iniciar or Cenas.Iniciar,
 * then drives it with Program.Passo step strings that name the inputs to hold, and reads
 * components straight off scene objects. The stubs keep objects, scenes and the active scene in
 * static state, which is why the assembly turns off parallel test runs. Objects are found by name
 * through GameObject.Find, and the stub matches only active objects, so looking up a missing or
 * inactive name fails with a null reference rather than a clear assertion.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a feature, through the example's scenes, driven by its input steps.
public class FeatureTests
{
    /// <summary>
    /// Returns the first component of type T on the active object with that name, or default when
    /// the object has none. It throws when no active object has that name.
    /// </summary>
    internal static T Achar<T>(string nome) => GameObject.Find(nome).GetComponent<T>();
    /// <summary>
    /// Returns the first T among the components of active objects, using the stub's creation order,
    /// or null when there is none.
    /// </summary>
    internal static T Um<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
    /// <summary>
    /// Reads the stub SceneManager's active scene, which is kept apart from the pending name that
    /// LoadScene records.
    /// </summary>
    internal static string Cena() => SceneManager.GetActiveScene().name;
    /// <summary>
    /// True only when the object is active in the hierarchy, so an object under an inactive parent
    /// counts as absent.
    /// </summary>
    internal static bool Ativo(string nome) => GameObject.Find(nome) != null;

    /// <summary>
    /// Loads the scene, in English when ingles is true, then runs one step string, "1" by default,
    /// so a test's first inputs run straight after loading.
    /// </summary>
    internal static void Iniciar(string cena, bool ingles = false, string passo = "1")
    {
        Cenas.Iniciar(cena, ingles);
        Program.Passo(passo);
    }

    [Fact]
    public void AxesMoveAndTurnThePlayer()
    {
        Iniciar("fase1", passo: "30,Horizontal=1");
        Assert.InRange(Um<Jogador>().transform.position.x, 2.9f, 3.1f);
        Assert.True(Um<Jogador>().transform.forward.x > 0.9f);
        Assert.True(Achar<Animator>("Jogador").GetBool("isWalking"));
        // A single step with no input must clear isWalking, so walking follows the input held in
        // the current step and does not stay set.
        Program.Passo("1");
        Assert.False(Achar<Animator>("Jogador").GetBool("isWalking"));
    }

    [Fact]
    public void HoldingUpButtonTwoSecondsUsesAKit()
    {
        Iniciar("fase1");
        Jogador jogador = Um<Jogador>();
        // Hearts are set below the five that the HUD shows at the start (5/5), so the kit has
        // something to heal.
        jogador.currentHearts = 3;
        jogador.currentFirstAids = 2;
        // Sixty held steps fill the wheel to 0.5 without healing. Sixty-two more, 122 in all,
        // complete the hold, which adds one heart and spends one kit.
        Program.Passo("60,UpButton");
        Assert.Equal(0.5f, Achar<Image>("Roda de Cura").fillAmount, 2);
        Assert.Equal(3, jogador.currentHearts);
        Program.Passo("62,UpButton");
        Assert.Equal(4, jogador.currentHearts);
        Assert.Equal(1, jogador.currentFirstAids);
    }

    [Fact]
    public void PickupsRefillEnergyAndAddKits()
    {
        Iniciar("fase1");
        Jogador jogador = Um<Jogador>();
        // Spending 90 of 100 leaves 10, so the battery's refill back to 100 is visible.
        jogador.UseEnergy(90f);
        Program.Passo("30,Vertical=-1");
        Assert.Equal(1, jogador.currentFirstAids);
        Assert.False(Ativo("Kit"));
        Program.Passo("30,Horizontal=-1");
        Assert.Equal(100f, jogador.currentEnergy);
        Assert.False(Ativo("Bateria"));
        // After another 50 is spent, 60 steps to the right bring energy back to 100 while Zona
        // Segura stays active, so the safe zone refills without being used up.
        jogador.UseEnergy(50f);
        Program.Passo("60,Horizontal=1");
        Assert.Equal(100f, jogador.currentEnergy);
        Assert.True(Ativo("Zona Segura"));
    }

    [Fact]
    public void HudShowsLifeEnergyKitsAndTheGuardsWorstState()
    {
        Iniciar("fase1");
        Assert.Equal(new[] { "5/5 Vida", "100% Energia", "Cura 0/5", "Escondido" },
            new[] { "Vida", "Energia", "Kits", "Estado do Jogador" }.Select(n => Achar<TMP_Text>(n).text));
        // The shown state is the worst among the guards. One investigating guard gives Procurado.
        // A chasing guard then outranks it with Alerta, even though Guarda 2 is still
        // investigating.
        Achar<Inimigo>("Guarda 2").MudarEstado(EstadoDoInimigo.Investigando);
        Program.Passo("1");
        Assert.Equal("Procurado", Achar<TMP_Text>("Estado do Jogador").text);
        Achar<Inimigo>("Guarda 1").MudarEstado(EstadoDoInimigo.Perseguindo);
        Program.Passo("1");
        Assert.Equal("Alerta", Achar<TMP_Text>("Estado do Jogador").text);
    }

    [Fact]
    public void DamageEndsTheGameAtZeroAndEnergyIsSpentAndRefilled()
    {
        Iniciar("fase1");
        Jogador jogador = Um<Jogador>();
        jogador.UseEnergy(30f);
        Assert.Equal(70f, jogador.GetStamina());
        jogador.ReplenishEnergy();
        Assert.Equal(100f, jogador.GetStamina());
        // The game is switched to Jogando before the damage. Six hits against five hearts still
        // show 0/5, so life stops at zero rather than going negative, and the game ends.
        Um<Estado>().MudarEstado(EstadoDoJogo.Jogando);
        for (int i = 0; i < 6; i++)
        {
            jogador.TakeDamage();
        }
        Program.Passo("1");
        Assert.Equal("0/5 Vida", Achar<TMP_Text>("Vida").text);
        Assert.Equal(EstadoDoJogo.FimDeJogo, Um<Estado>().ObterEstadoDoJogo());
    }

    [Fact]
    public void TrapSendsNearGuardsToInvestigate()
    {
        // Fifty-five steps walking up set off the trap. Only Guarda 1 reacts and is given a last
        // known position past z = 5. Guarda 2 keeps patrolling, so the alert does not reach every
        // guard.
        Iniciar("fase1", passo: "55,Vertical=1");
        Inimigo perto = Achar<Inimigo>("Guarda 1");
        Assert.Equal(EstadoDoInimigo.Investigando, perto.ObterEstadoAtual());
        Assert.True(perto.ultimaPosicaoConhecida.z > 5f);
        Assert.True(perto.confused.isPlaying);
        Assert.True(Achar<AudioSource>("Armadilha").isPlaying);
        Assert.Equal(EstadoDoInimigo.Patrulhando, Achar<Inimigo>("Guarda 2").ObterEstadoAtual());
    }

    [Fact]
    public void SecurityCameraSweepsAndSendsEveryGuardToChase()
    {
        // After 150 steps the Olho object has swept to face -x. Placing the player at (5, 0, 10)
        // for one step then puts every guard into the chase and sounds the camera's alarm.
        Iniciar("fase1", passo: "150");
        Assert.True(Vector3.Distance(GameObject.Find("Olho").transform.forward, new Vector3(-1f, 0f, 0f)) < 0.01f);
        Um<Jogador>().transform.position = new Vector3(5f, 0f, 10f);
        Program.Passo("1");
        Assert.All(UnityEngine.Object.FindObjectsOfType<Inimigo>(), g => Assert.Equal(EstadoDoInimigo.Perseguindo, g.ObterEstadoAtual()));
        Assert.True(Achar<CameraDeSeguranca>("Câmera de Segurança").alarm.isPlaying);
    }

    [Fact]
    public void GuardChasesLosesSightInvestigatesAndReturnsToPatrol()
    {
        Iniciar("fase1");
        Inimigo guarda = Achar<Inimigo>("Guarda 2");
        // The chasing guard has moved below x = 19 after 60 steps. After 125 more it is
        // investigating, with the origin as its last known position. After 305 more it is back on
        // patrol, with the investigating flag cleared.
        guarda.MudarEstado(EstadoDoInimigo.Perseguindo);
        Program.Passo("60");
        Assert.True(guarda.transform.position.x < 19f);
        Assert.Equal(EstadoDoInimigo.Perseguindo, guarda.ObterEstadoAtual());
        Program.Passo("125");
        Assert.Equal(EstadoDoInimigo.Investigando, guarda.ObterEstadoAtual());
        Assert.Equal(Vector3.zero, guarda.ultimaPosicaoConhecida);
        Program.Passo("305");
        Assert.Equal(EstadoDoInimigo.Patrulhando, guarda.ObterEstadoAtual());
        Assert.False(guarda.investigando);
    }

    [Fact]
    public void DoorOpensOnlyWhileThePlayerIsHidden()
    {
        // After 90 steps the door's collider is off, Painel has risen above y = 2.9 and the door's
        // second AudioSource is enabled. An investigating guard gives the Procurado state seen in
        // the HUD test, and 90 steps later all three are undone.
        Iniciar("fase1", passo: "90");
        Assert.False(Achar<BoxCollider>("Porta").enabled);
        Assert.True(GameObject.Find("Painel").transform.position.y > 2.9f);
        Assert.True(Achar<Porta>("Porta").GetComponents<AudioSource>()[1].enabled);
        Achar<Inimigo>("Guarda 1").MudarEstado(EstadoDoInimigo.Investigando);
        Program.Passo("90");
        Assert.True(Achar<BoxCollider>("Porta").enabled);
        Assert.True(GameObject.Find("Painel").transform.position.y < 0.1f);
        Assert.False(Achar<Porta>("Porta").GetComponents<AudioSource>()[1].enabled);
    }

    [Fact]
    public void MusicFollowsPhaseAndStealthState()
    {
        Iniciar("fase1");
        // Index 0 and 1 are Trilha's two AudioSources in the order they were added. A chase before
        // play leaves the second off. In Jogando with the chase both are on, and FimDeJogo turns
        // both off.
        AudioSource[] musicas = GameObject.Find("Trilha").GetComponents<AudioSource>();
        Achar<Inimigo>("Guarda 2").MudarEstado(EstadoDoInimigo.Perseguindo);
        Program.Passo("1");
        Assert.False(musicas[1].enabled);
        Um<Estado>().MudarEstado(EstadoDoJogo.Jogando);
        Program.Passo("1");
        Assert.True(musicas[0].enabled && musicas[1].enabled);
        Um<Estado>().MudarEstado(EstadoDoJogo.FimDeJogo);
        Program.Passo("1");
        Assert.False(musicas[0].enabled || musicas[1].enabled);
    }

    [Fact]
    public void StaminaGaugeAndTiredFlagFollowEnergy()
    {
        Iniciar("fase1");
        // Spending 50 of 100 gives a gauge of 0.5 with Tired off. Spending 60 more would reach
        // -10, yet the gauge reads 0 and Tired turns on.
        Um<Jogador>().UseEnergy(50f);
        Program.Passo("1");
        Assert.Equal(0.5f, Achar<Image>("Medidor").fillAmount);
        Assert.False(Achar<Animator>("Stamina").GetBool("Tired"));
        Um<Jogador>().UseEnergy(60f);
        Program.Passo("1");
        Assert.Equal(0f, Achar<Image>("Medidor").fillAmount);
        Assert.True(Achar<Animator>("Stamina").GetBool("Tired"));
    }

    [Fact]
    public void GameCameraPansFollowsShakesAndMovesToTheEnd()
    {
        // The 185 opening steps keep the game in Iniciando with the camera at (0, 16, 0). Two
        // steps holding Vertical start play. After 180 more steps the camera sits 8 above the
        // player, and 120 steps holding Overview bring it back to (0, 16, 0).
        Iniciar("fase1", passo: "185");
        Transform camera = GameObject.Find("Câmera").transform;
        Assert.Equal(EstadoDoJogo.Iniciando, Um<Estado>().ObterEstadoDoJogo());
        Assert.Equal(new Vector3(0f, 16f, 0f), camera.position);
        Program.Passo("2,Vertical=1");
        Assert.Equal(EstadoDoJogo.Jogando, Um<Estado>().ObterEstadoDoJogo());
        Program.Passo("180");
        Jogador jogador = Um<Jogador>();
        Assert.True(Vector3.Distance(camera.position, jogador.transform.position + new Vector3(0f, 8f, 0f)) < 0.1f);
        Program.Passo("120,Overview");
        Assert.True(Vector3.Distance(camera.position, new Vector3(0f, 16f, 0f)) < 0.1f);
        // One hit pushes chromatic aberration above 0.9, and 120 steps later it has eased into the
        // range 0.091 to 0.5.
        jogador.TakeDamage();
        Program.Passo("1");
        ChromaticAberration croma;
        Achar<PostProcessVolume>("Câmera").profile.TryGetSettings(out croma);
        Assert.True(croma.intensity.value > 0.9f);
        Program.Passo("120");
        Assert.InRange(croma.intensity.value, 0.091f, 0.5f);
        // Four more hits make five in all, which empties the five hearts and ends the game. The
        // camera then moves to 3 above and 4 behind the player.
        for (int i = 0; i < 4; i++)
        {
            jogador.TakeDamage();
        }
        Program.Passo("180");
        Assert.Equal(EstadoDoJogo.FimDeJogo, Um<Estado>().ObterEstadoDoJogo());
        Assert.True(Vector3.Distance(camera.position, jogador.transform.position + new Vector3(0f, 3f, -4f)) < 0.1f);
    }

    [Fact]
    public void FollowCameraKeepsItsOffsetAndTheStickShiftsIt()
    {
        Iniciar("fase1", passo: "30,Horizontal=1");
        // After 30 steps moving right, 120 steps holding the camera's horizontal stick put Câmera
        // 2 at an offset of (3, 10, -6) from the player.
        Program.Passo("120,Câmera Horizontal=1");
        Vector3 alvo = Um<Jogador>().transform.position + new Vector3(3f, 10f, -6f);
        Assert.True(Vector3.Distance(GameObject.Find("Câmera 2").transform.position, alvo) < 0.1f);
    }

    [Fact]
    public void IntroFadesDimsItsFilterAndSkipsToTheLevel()
    {
        // After 61 steps the Fade image is fully transparent. After 250 more, Filtro's alpha has
        // dimmed to 0.7. A Confirmar step then leads to fase1, which is active 65 steps later.
        Iniciar("intro", passo: "61");
        Assert.Equal(0f, Achar<Image>("Fade").color.a);
        Program.Passo("250");
        Assert.Equal(0.7f, Achar<Image>("Filtro").color.a, 3);
        Program.Passo("1,Confirmar");
        Program.Passo("65");
        Assert.Equal("fase1", Cena());
    }

    [Fact]
    public void HoldingPauseQuitOneSecondQuitsAndPromptsFollowTheDevice()
    {
        // The gamepad token shows the Botão prompt only for its own step. The next step, holding
        // Pause Quit without the token, shows Tecla. Thirty held steps fill the wheel to 0.5, and
        // 31 more, 61 in all, complete the quit.
        Iniciar("fase1", passo: "1,gamepad");
        Assert.True(Ativo("Botão") && !Ativo("Tecla"));
        Program.Passo("30,Pause Quit");
        Assert.True(Ativo("Tecla") && !Ativo("Botão"));
        Assert.Equal(0.5f, Achar<Image>("Pause Wheel").fillAmount, 2);
        Program.Passo("31,Pause Quit");
        Program.Passo("61");
        Assert.Equal("main_menu", Cena());
    }

    [Fact]
    public void ResultsConfirmarRetriesTheLevel()
    {
        // The Confirmar step after these 30 steps reloads fase1, and 61 steps later the player is
        // back at the origin, so the retry rebuilds the level rather than keeping the moved
        // player.
        Iniciar("fase1", passo: "30,Vertical=1");
        Program.Passo("1,Confirmar");
        Program.Passo("61");
        Assert.Equal("fase1", Cena());
        Assert.Equal(Vector3.zero, GameObject.Find("Jogador").transform.position);
    }

    [Fact]
    public void ResultsHoldingRetrocederReturnsToTheMenu()
    {
        // Sixty-one steps holding Retroceder fill Resultado Roda completely, and main_menu is
        // active 65 steps later.
        Iniciar("fase1", passo: "61,Retroceder");
        Assert.Equal(1f, Achar<Image>("Resultado Roda").fillAmount);
        Program.Passo("65");
        Assert.Equal("main_menu", Cena());
    }

    [Fact]
    public void CreditsShowEachLevelTimeAndTheTotal()
    {
        Iniciar("fase1", passo: "185");
        Program.Passo("2,Vertical=1");
        Program.Passo("120");
        // The credits are loaded straight through Transition.instance. Two steps later Fase 1
        // shows 002s, times print as three-digit whole seconds, and the total matches because only
        // one level was played.
        Transition.instance.LoadScene("credits");
        Program.Passo("2");
        Assert.Equal("Fase 1: 002s", Achar<TMP_Text>("Fase 1").text);
        Assert.Equal("Total: 002s", Achar<TMP_Text>("Total").text);
    }

    [Theory]
    [InlineData(185f, "Rank S")]
    [InlineData(220f, "Rank A")]
    [InlineData(300f, "Rank B")]
    [InlineData(300.5f, "Rank C")]
    public void RankBadgeFollowsTheTotalWithSharedEdgesInTheLowerBand(float total, string badge)
    {
        // Cenas.Iniciar is called directly rather than Iniciar, so no step runs before the total
        // is added. Exactly one badge is active for each total: 300 still earns B, while 300.5
        // falls to C.
        Cenas.Iniciar("credits", false);
        Um<ScoreManager>().tempos.Add(total);
        Program.Passo("1");
        Assert.Equal(new[] { badge }, new[] { "Rank S", "Rank A", "Rank B", "Rank C" }.Where(Ativo));
    }

    [Fact]
    public void ConfirmarGoesFromTheCreditsToTheFinalCredits()
    {
        Iniciar("credits", passo: "1,gamepad");
        // Here the prompts switch through the Image's enabled flag rather than by deactivating
        // objects, and a Confirmar step leads to truecredits within 61 steps.
        Assert.True(Achar<Image>("Confirmar Gamepad").enabled && !Achar<Image>("Confirmar Teclado").enabled);
        Program.Passo("1,Confirmar");
        Program.Passo("61");
        Assert.Equal("truecredits", Cena());
    }

    [Fact]
    public void FinalCreditsShowTheChosenLanguageThenReturnToTheMenu()
    {
        // Started in English, after 2300 steps only the English Credits object is active and the
        // scene is still truecredits. Sixty more steps return to main_menu.
        Iniciar("truecredits", true, "2300");
        Assert.True(Ativo("Credits") && !Ativo("Créditos"));
        Assert.Equal("truecredits", Cena());
        Program.Passo("60");
        Assert.Equal("main_menu", Cena());
    }

    [Fact]
    public void TaggedTextsFollowTheLanguage()
    {
        Cenas.Iniciar("fase1", true);
        // PauseGame on the Pause object is disabled before the first step runs, and after that
        // step only the English Sair text is active.
        Achar<PauseGame>("Pause").enabled = false;
        Program.Passo("1");
        Assert.True(Ativo("Sair EN") && !Ativo("Sair PT"));
    }

    [Fact]
    public void PromptsFollowTheConnectedDevice()
    {
        Iniciar("fase1", passo: "1,gamepad");
        // GetControlScheme is false on the gamepad step and true on the next plain step, so true
        // goes with keyboard prompts and the token lasts one step.
        Assert.False(Um<InputIconManager>().GetControlScheme());
        Assert.True(Ativo("Resultado Gamepad") && !Ativo("Resultado Teclado"));
        Program.Passo("1");
        Assert.True(Um<InputIconManager>().GetControlScheme());
        Assert.True(Ativo("Resultado Teclado") && !Ativo("Resultado Gamepad"));
    }
}
