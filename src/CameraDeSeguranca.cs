using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Security camera that sweeps and sends every guard to chase when it sees the player.
/// </summary>
public class CameraDeSeguranca : MonoBehaviour
{
    public List<Inimigo> inimigos;
    public Jogador jogador;
    public Transform boneco;
    public Transform pivo;
    public Transform olho;
    public AudioSource[] sounds;
    public AudioSource som;
    public AudioSource alarm;
    public LayerMask personagem;
    public LayerMask parede;
    public bool movimentar = true;
    public int tempoParado = 2;
    public float soundTimer;
    public float alcance = 7f;
    public float angulo = 90f;
    // Start is called before the first frame update
    void Start()
    {
        inimigos = new List<Inimigo>(FindObjectsOfType<Inimigo>());
        jogador = FindObjectOfType<Jogador>();

        boneco = jogador.GetComponent<Transform>();
        // The child index layout is required: child 3 is the pivot and its child 1 is the eye.
        pivo = transform.GetChild(3);
        olho = transform.GetChild(3).GetChild(1);
        sounds = GetComponents<AudioSource>();
        // Needs two AudioSources in order: rotation sound first, alarm second.
        som = sounds[0];
        alarm = sounds[1];

        personagem = LayerMask.GetMask("Jogador");
        parede = LayerMask.GetMask("Parede", "Chao");
    }

    // Update is called once per frame
    void Update()
    {
        // movimentar is cleared by Movimento, so only one sweep cycle runs at a time.
        if (movimentar)
        {
            StartCoroutine(Movimento());
        }
        foreach (Inimigo inimigo in inimigos)
        {
            // The check is made once per guard, so the alarm timer and raycast run once for each
            // guard each frame.
            if (VerificarSeFoiVisto())
            {
                inimigo.perderDeVistaTempoAtual = 0f;
                if (inimigo.ObterEstadoAtual() != EstadoDoInimigo.Perseguindo)
                {
                    inimigo.MudarEstado(EstadoDoInimigo.Perseguindo);
                }
            }
        }
        soundTimer += Time.deltaTime;
    }
    bool VerificarSeFoiVisto()
    {
        // Direção do alvo
        Vector3 direcaoAlvo = (boneco.position - olho.position).normalized;

        // Distância do alvo
        float distanciaAlvo = Vector3.Distance(olho.position, boneco.position);

        // Verifica se está dentro do alcance
        if (distanciaAlvo <= alcance)
        {
            // Verifica se está dentro do ângulo de visão
            float anguloEntreVisaoEAlvo = Vector3.Angle(olho.forward, direcaoAlvo);
            // Only a 3 degree cone is used, much narrower than angulo, which only sizes the gizmo.
            if (anguloEntreVisaoEAlvo <= 3)
            {
                // Verifica se há obstáculos entre a câmera e o alvo
                if (!Physics.Raycast(olho.position, direcaoAlvo, distanciaAlvo, parede))
                {
                    // Alarm replays at most once a second while the player stays in view.
                    if(soundTimer > 1)
                    {
                        alarm.Play();
                        soundTimer = 0;
                    }
                    
                    return true; 
                }
            }
        }
        return false; // Se qualquer uma das condições falhar
    }

    //Coroutines para rotacionar a câmera de segurança
    IEnumerator Rotacionar(float angulo, float duracao)
    {
        Quaternion inicial = pivo.rotation;
        // Rotates relative to the current rotation, so each -90/90 pair returns to the start.
        Quaternion final = inicial * Quaternion.Euler(0f, angulo, 0f);
        float tempo = 0f;

        while (tempo < duracao)
        {
            pivo.rotation = Quaternion.Lerp(inicial, final, tempo / duracao);
            tempo += Time.deltaTime;
            yield return null;
        }
        // Snaps to the exact end, because the loop stops before t reaches 1.
        pivo.rotation = final;
    }
    IEnumerator Movimento()
    {
        // Cycle: turn 2 s, pause, turn back 2 s, pause; the sound plays only while turning.
        movimentar = false;
        som.enabled = true;
        yield return Rotacionar(-90, 2f);
        som.enabled = false;
        yield return new WaitForSeconds(tempoParado);
        som.enabled = true;
        yield return Rotacionar(90, 2f);
        som.enabled = false;
        yield return new WaitForSeconds(tempoParado);
        movimentar = true;
    }

    // Gizmo: Consegue ver o range da câmera em Scene
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;

        // Define a direção de visão
        Vector3 direcaoEsquerda = Quaternion.Euler(0, -angulo / 2, 0) * olho.forward * alcance;
        Vector3 direcaoDireita = Quaternion.Euler(0, angulo / 2, 0) * olho.forward * alcance;

        // Linhas para demonstrar o ângulo de visão
        Gizmos.DrawLine(olho.position, olho.position + direcaoEsquerda);
        Gizmos.DrawLine(olho.position, olho.position + direcaoDireita);

        // Esfera para demonstrar o alcance de visão
        Gizmos.DrawWireSphere(olho.position, alcance); // Esfera do alcance
    }
}
