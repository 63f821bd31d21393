/*
 * Builds every scene of the game in code instead of loading scene files. Iniciar resets the host
 * and registers the five scene names, with Construir as the builder the host calls on each load.
 * It then creates the four objects that survive scene changes and loads the first scene. Construir
 * picks one builder method by scene name, and that method creates objects through the Objeto,
 * Texto and Imagem helpers and writes the references each script needs straight into its public
 * fields. Main_menu has no builder, so loading it leaves only the kept objects.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: the build list, the objects kept across scenes, and each scene built in code.
/// </summary>
public static class Cenas
{
    public static void Iniciar(string cena, bool ingles)
    {
        // Removes every root object, kept ones included, and clears pending loads, coroutines,
        // overlaps and input. A second call therefore starts empty instead of stacking a second
        // set of managers.
        Host.Reset();
        // A scene's position in this list becomes its buildIndex on load, so fase1 gets 2; a name
        // missing from the list gets -1.
        SceneManager.buildList = new List<string> { "main_menu", "intro", "fase1", "credits", "truecredits" };
        SceneManager.builder = Construir;
        // The scripts on these four objects call DontDestroyOnLoad in Awake, and that is what lets
        // LoadScene spare them when it clears the previous scene.
        Objeto("Transition").AddComponent<Transition>();
        // LanguageSystem reads true as Portuguese, so the flag is inverted here: ingles false
        // gives defaultLanguage true.
        Objeto("LanguageSystem").AddComponent<LanguageSystem>().defaultLanguage = !ingles;
        Objeto("InputIconManager").AddComponent<InputIconManager>();
        Objeto("ScoreManager").AddComponent<ScoreManager>();
        // Goes through the same LoadScene path as later transitions, so Construir builds the first
        // scene too.
        Host.LoadScene(cena);
    }

    static void Construir(string cena)
    {
        // A name with no case, main_menu included, builds nothing beyond the kept objects.
        switch (cena)
        {
            case "intro": Intro(); break;
            case "fase1": Fase1(); break;
            case "credits": Creditos(); break;
            case "truecredits": CreditosFinais(); break;
        }
    }

    /// <summary>
    /// Objects stand on the floor plane at height 0, with x and z giving the floor position. A null
    /// pai leaves the object at the root, where LoadScene can remove it.
    /// </summary>
    static GameObject Objeto(string nome, float x = 0f, float z = 0f, Transform pai = null, string tag = "Untagged")
    {
        GameObject objeto = new GameObject(nome) { tag = tag };
        objeto.transform.position = new Vector3(x, 0f, z);
        objeto.transform.SetParent(pai);
        return objeto;
    }

    static TMP_Text Texto(string nome, string texto, string tag = "Untagged")
    {
        // Text objects are always root objects at the origin, carrying the given tag.
        TMP_Text componente = Objeto(nome, tag: tag).AddComponent<TMP_Text>();
        componente.text = texto;
        return componente;
    }

    static Image Imagem(string nome, float alfa)
    {
        Image imagem = Objeto(nome).AddComponent<Image>();
        // The colour is always black: alfa 1 gives an opaque cover and 0 an invisible one.
        imagem.color = new Color(0f, 0f, 0f, alfa);
        return imagem;
    }

    static void Intro()
    {
        Objeto("EventSystem").AddComponent<EventSystem>();
        GameObject objeto = Objeto("Ceninha");
        // The intro sound is already playing before the first frame runs.
        objeto.AddComponent<AudioSource>().Play();
        Ceninha ceninha = objeto.AddComponent<Ceninha>();
        ceninha.fade = Imagem("Fade", 1f);
        ceninha.filtro = Imagem("Filtro", 0f);
        ceninha.texto = Texto("Texto", "Uma noite, um cofre, nenhum alarme.");
        ceninha.cena = 12f;
        ceninha.fase = "fase1";
    }

    static void Fase1()
    {
        // ScoreManager and the text screen find this object with FindObjectOfType, which returns
        // the first one found.
        Objeto("Estado").AddComponent<Estado>();
        GameObject corpo = Objeto("Jogador", tag: "Jogador");
        // NameToLayer gives each layer name its number on first use, so the player's layer and the
        // wall's Parede layer get different numbers.
        corpo.layer = LayerMask.NameToLayer("Jogador");
        corpo.AddComponent<CharacterController>();
        Jogador jogador = corpo.AddComponent<Jogador>();
        jogador.animator = corpo.AddComponent<Animator>();
        jogador.healthText = Texto("Vida", "");
        jogador.energyText = Texto("Energia", "");
        jogador.firstAidText = Texto("Kits", "");
        jogador.playerStateText = Texto("Estado do Jogador", "");
        jogador.firstAidTimerWheel = Imagem("Roda de Cura", 1f);
        // Medidor is created as a child of a new Stamina object. The next line reaches that parent
        // through transform.parent to give it the Animator, while the meter itself holds the Image
        // and stamina_manager.
        GameObject medidor = Objeto("Medidor", pai: Objeto("Stamina").transform);
        medidor.transform.parent.gameObject.AddComponent<Animator>();
        medidor.AddComponent<Image>();
        medidor.AddComponent<stamina_manager>();
        // The guards stand at (4, 0, 6) and (20, 0, 20), and the player starts at the origin.
        jogador.enemies = new List<Inimigo> { Guarda("Guarda 1", 4f, 6f), Guarda("Guarda 2", 20f, 20f) };

        // This is a 1×1×1 trigger box at (0, 0, 6). The player's controller box is 1 wide and 2
        // tall, so it overlaps the trap only within 1 unit in x and z, for example with z between
        // 5 and 7.
        GameObject armadilha = Objeto("Armadilha", 0f, 6f);
        armadilha.AddComponent<BoxCollider>().isTrigger = true;
        armadilha.AddComponent<AudioSource>();
        armadilha.AddComponent<Armadilha>();

        // The eye is the second child of the pivot, the fourth child.
        GameObject camera = Objeto("Câmera de Segurança", 10f, 10f);
        // Pivô must stay the fourth child added and Olho the second under it. Adding another child
        // ahead of either shifts the positions the comment above relies on.
        Objeto("Base", 10f, 10f, camera.transform);
        Objeto("Suporte", 10f, 10f, camera.transform);
        Objeto("Luz", 10f, 10f, camera.transform);
        Transform pivo = Objeto("Pivô", 10f, 10f, camera.transform).transform;
        Objeto("Lente", 10f, 10f, pivo);
        Objeto("Olho", 10f, 10f, pivo);
        // There are two sources: the first plays from the start and the second stays stopped.
        camera.AddComponent<AudioSource>().Play();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<CameraDeSeguranca>();
        GameObject parede = Objeto("Parede", 10f, 13f);
        parede.layer = LayerMask.NameToLayer("Parede");
        // The 4×4×1 box spans x 8 to 12, height -2 to 2 and z 12.5 to 13.5, just beyond the camera
        // at (10, 0, 10) along z. It is the only object on the Parede layer.
        parede.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 1f);

        GameObject porta = Objeto("Porta", -6f, 0f);
        porta.AddComponent<BoxCollider>();
        Objeto("Painel", -6f, 0f, porta.transform);
        porta.AddComponent<AudioSource>().Play();
        porta.AddComponent<AudioSource>().Play();
        // The target is 3 units straight above the door's start, and both door sounds start out
        // playing.
        porta.AddComponent<Porta>().posicaoAlvo = new Vector3(-6f, 3f, 0f);

        // The battery, the kit and the safe zone are 1×1×1 trigger boxes in a row at z = -3, told
        // apart by their tags.
        Objeto("Bateria", -3f, -3f, tag: "Battery").AddComponent<BoxCollider>().isTrigger = true;
        Objeto("Kit", 0f, -3f, tag: "FirstAid").AddComponent<BoxCollider>().isTrigger = true;
        Objeto("Zona Segura", 3f, -3f, tag: "SafeZone").AddComponent<BoxCollider>().isTrigger = true;

        GameObject trilha = Objeto("Trilha");
        // Three playing sources are added before the Trilha script itself.
        for (int i = 0; i < 3; i++)
        {
            trilha.AddComponent<AudioSource>().Play();
        }
        trilha.AddComponent<Trilha>();

        GameObject cameraDoJogo = Objeto("Câmera");
        cameraDoJogo.transform.position = new Vector3(0f, 20f, -10f);
        PostProcessVolume volume = cameraDoJogo.AddComponent<PostProcessVolume>();
        // A fresh profile gets lens distortion and chromatic aberration settings, so a lookup of
        // chromatic aberration succeeds and the text screen can show its intensity.
        volume.profile = new PostProcessProfile();
        volume.profile.AddSettings<LensDistortion>();
        volume.profile.AddSettings<ChromaticAberration>();
        Camera1 camera1 = cameraDoJogo.AddComponent<Camera1>();
        // The pan runs from (0, 16, 0) to (0, 3, -4) with duracao 3. The position set above is
        // where the camera sits before that.
        camera1.inicio = new Vector3(0f, 16f, 0f);
        camera1.final = new Vector3(0f, 3f, -4f);
        camera1.duracao = 3f;
        CameraBehaviour segunda = Objeto("Câmera 2").AddComponent<CameraBehaviour>();
        // The second camera gets the player's transform and an offset of 10 up and 6 back.
        segunda.player = corpo.transform;
        segunda.offset = new Vector3(0f, 10f, -6f);

        Objeto("Pause").AddComponent<PauseGame>();
        // The hold wheel starts empty with fill 0, and the pause fade starts fully transparent.
        Imagem("Pause Wheel", 1f).fillAmount = 0f;
        Imagem("Pause Fade", 0f);
        // Each prompt's tag names its language or input kind: there are two quit prompts, one per
        // language, and one key label per input scheme.
        Texto("Sair PT", "Segure para sair", "Portuguese");
        Texto("Sair EN", "Hold to quit", "English");
        Texto("Tecla", "[Q]", "Keyboard");
        Texto("Botão", "(B)", "Gamepad");
        Objeto("TextLanguage").AddComponent<TextLanguage>();

        buttonhandler resultado = Objeto("Resultado").AddComponent<buttonhandler>();
        resultado.fade = Imagem("Resultado Fade", 0f);
        resultado.wheel = Imagem("Resultado Roda", 1f);
        // The result prompts are handed over as GameObjects, not as text components.
        resultado.keyboardButton = Texto("Resultado Teclado", "[Enter] / [Esc]").gameObject;
        resultado.gamepadButton = Texto("Resultado Gamepad", "(A) / (B)").gameObject;
    }

    static Inimigo Guarda(string nome, float x, float z)
    {
        // Each guard gets a stopped AudioSource as its confused sound.
        GameObject objeto = Objeto(nome, x, z);
        Inimigo guarda = objeto.AddComponent<Inimigo>();
        guarda.confused = objeto.AddComponent<AudioSource>();
        return guarda;
    }

    static void Creditos()
    {
        Objeto("EventSystem").AddComponent<EventSystem>();
        Credits creditos = Objeto("Credits").AddComponent<Credits>();
        creditos.fade = Imagem("Fade", 1f);
        // There is one score line per level, and only Fase 1 exists here.
        creditos.texts = new List<TMP_Text> { Texto("Fase 1", "Fase 1: ") };
        creditos.finalFinal = Texto("Total", "Total: ");
        RankSystem rank = Objeto("RankSystem").AddComponent<RankSystem>();
        rank.ranks = new List<GameObject>();
        // The rank objects are added in S, A, B, C order, so index 0 is S.
        foreach (string letra in new[] { "S", "A", "B", "C" })
        {
            rank.ranks.Add(Texto("Rank " + letra, letra).gameObject);
        }
        ButtonControl botao = Objeto("ButtonControl").AddComponent<ButtonControl>();
        // The exit fade starts invisible, while both confirm images are opaque.
        botao.fade = Imagem("Saída", 0f);
        botao.gamepadImage = Imagem("Confirmar Gamepad", 1f);
        botao.keyboardImage = Imagem("Confirmar Teclado", 1f);
    }

    static void CreditosFinais()
    {
        finalCredits creditos = Objeto("finalCredits").AddComponent<finalCredits>();
        // Each language's text gets its own Animator on the same object.
        creditos.portuguese = Texto("Créditos", "Obrigado por jogar!").gameObject;
        creditos.portuguese.AddComponent<Animator>();
        creditos.english = Texto("Credits", "Thanks for playing!").gameObject;
        creditos.english.AddComponent<Animator>();
    }
}
