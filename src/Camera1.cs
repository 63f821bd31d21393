/*
 * Drives the gameplay camera through the game's states: an intro pan toward the inicio point, then
 * following the player at an offset that the right stick can shift, a held overview view, a fixed
 * end-game offset, and a chromatic aberration flash when the player loses life. Estado supplies
 * the current state and Jogador the position and life, both found in Start. The intro coroutine
 * hands control back by switching the state to Iniciando.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class Camera1 : MonoBehaviour
{
    private Vector3 velocidade = Vector3.zero;
    public Jogador jogador;
    public Estado estadoDoJogo;
    public Transform localDoJogador;
    public PostProcessVolume volume;
    private bool mudar = true;
    private bool fim = true;
    private bool iniciando = true;
    public Vector3 final;
    public Vector3 inicio;
    private Vector3 deslocamento;
    private float tempoSuavizado = 0.3f;
    private float deslocamentoMaximo = 6f;

    //projeção
    private LensDistortion lente;
    private ChromaticAberration croma;
    public bool overview = false;
    public float duracao;
    private float currentVelocity;
    private int previousLife;

    void Start()
    {
        jogador = FindObjectOfType<Jogador>();
        estadoDoJogo = FindObjectOfType<Estado>();
        localDoJogador = jogador.GetComponent<Transform>();
        volume = GetComponent<PostProcessVolume>();
        // TryGetSettings fills lente and croma from the volume's profile, and Start writes to both
        // right after, so the profile needs both effects.
        volume.profile.TryGetSettings(out lente);
        volume.profile.TryGetSettings(out croma);
        previousLife = jogador.GetCurrentLife();

        //Valores iniciais de previsualização de cena
        lente.active = false;
        croma.intensity.overrideState = true;
        croma.intensity.value = 0.091f;

        //Suavizar transição do efeito (SmoothDamp)
        currentVelocity = 0f;
    }
    void LateUpdate()
    {
        //Inicia coroutine de transição para jogador posicionar (Cena incial)
        if((estadoDoJogo.ObterEstadoDoJogo() == EstadoDoJogo.Cena) && iniciando)
        {
            // Cena sets iniciando to false before its first yield, so only one intro coroutine is
            // started.
            StartCoroutine(Cena());
        }

        //Atualiza posição inicial da câmera
        if ((estadoDoJogo.ObterEstadoDoJogo() == EstadoDoJogo.Jogando) && mudar)
        {
            // The follow offset is set on the first Jogando frame, and mudar being false from then
            // on also enables the overview and follow branches.
            deslocamento = new Vector3(0, 8, 0);
            mudar = false;
        }

        // GetAxis equals 1 only at full deflection, so an axis input must be pressed all the way
        // to count.
        if((estadoDoJogo.ObterEstadoDoJogo() == EstadoDoJogo.Jogando) && !mudar && (Input.GetButton("Overview") || Input.GetAxis("Overview") == 1))
        {
            overview = true;
        }
        else
        {
            overview = false;
        }

        if(overview)
        {
            // Overview and following share velocidade, so switching between them keeps the motion
            // continuous.
            transform.position = Vector3.SmoothDamp(transform.position, inicio, ref velocidade, tempoSuavizado);
        }

        //Atualiza posição de fim de jogo
        if ((estadoDoJogo.ObterEstadoDoJogo() == EstadoDoJogo.FimDeJogo) || (estadoDoJogo.ObterEstadoDoJogo() == EstadoDoJogo.Sucesso))
        {
            if(fim)
            {
                // The end offset is applied once, and the follow block below keeps tracking the
                // player with it.
                deslocamento = final;
                fim = false;
            }
        }

        //Câmera acompanha posição do jogador e o stick direito
        if (!mudar && !overview)
        {
            float movimentoCameraX = Input.GetAxis("Câmera Horizontal");
            float movimentoCameraZ = Input.GetAxis("Câmera Vertical");
            // Each stick axis adds up to 6 units: full right on the horizontal stick with offset
            // (0,8,0) gives a target at (6,8,0) from the player.
            Vector3 movimentoStick = new Vector3(movimentoCameraX * deslocamentoMaximo, 0, movimentoCameraZ * deslocamentoMaximo);
            Vector3 deslocamentoComStick = deslocamento + movimentoStick;
            Vector3 posicaoAlvo = localDoJogador.position + deslocamentoComStick;

            //Se recebeu dano, faz tremida
            if (previousLife > jogador.GetCurrentLife() && previousLife != 1)
            {
                // The camera is dropped 0.5 units below the target so the SmoothDamp below springs
                // it back, which gives the shake.
                transform.position = posicaoAlvo - new Vector3(0, 0.5f, 0);
                StartCoroutine(TakeDamage());
                previousLife = jogador.GetCurrentLife();
            }

            transform.position = Vector3.SmoothDamp(transform.position, posicaoAlvo, ref velocidade, tempoSuavizado);
        }
    }

    //Coroutine para efeito de projeção de personagem
    IEnumerator TakeDamage()
    {
        float tempo = 0f;
        // Jumps to full aberration, then eases back toward the resting 0.091 for 1.8 seconds using
        // the shared currentVelocity.
        croma.intensity.value = 1f;
        //Até tempo de duração do efeito acabar...
        while(tempo < 1.8)
        {
            tempo += Time.deltaTime;
            //Retorna para intensidade mínima
            croma.intensity.value = Mathf.SmoothDamp(croma.intensity.value, 0.091f, ref currentVelocity, 1.5f);
            yield return null;
        }
    }

    //Coroutine para Cena Inicial
    IEnumerator Cena()
    {
        //Enquanto processo de "Cena" estiver acontecendo
        //Câmera está imóvel
        iniciando = false;
        float temporizador = 0;
        Vector3 ceninha = transform.position;
        // The camera holds still for the first second, then lerps to inicio over the remaining
        // duracao - 1 seconds; with duracao 3, at 2 seconds it is halfway.
        while (temporizador < duracao)
        {
            temporizador += Time.deltaTime;
            if(temporizador > 1)
            {
                transform.position = Vector3.Lerp(ceninha, inicio, (temporizador - 1)/(duracao - 1));
            }
            yield return null;
        }
        // Moving to Iniciando is what ends the intro branch in LateUpdate.
        estadoDoJogo.MudarEstado(EstadoDoJogo.Iniciando);
    }
}
