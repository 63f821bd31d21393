/*
 * Opens and closes a door each frame from the player's visibility. While the player is seen or
 * sought, the door's first child slides back to the door's own position, the collider blocks, and
 * the closing sound is enabled. While the player is hidden, the child slides toward posicaoAlvo,
 * the collider is off, and the opening sound is enabled.
 */
using UnityEngine;

public class Porta : MonoBehaviour
{
    private AudioSource [] audios;
    private AudioSource portaAbrindo, portaFechando;
    private Jogador jogador;
    private BoxCollider colisor;
    private Transform posicionamento;
    private Vector3 velocidade = Vector3.zero;
    public float tempoSuavizado = 0.3f;
    public float deslocamentoMaximo = 3f;
    public Vector3 posicaoAlvo;

    void Start()
    {
        audios = GetComponents<AudioSource>();
        jogador = FindObjectOfType<Jogador>();
        colisor = GetComponent<BoxCollider>();
        posicionamento = transform.GetChild(0);       
        // Component order matters: the second AudioSource is the opening sound, the first is the
        // closing one.
        portaAbrindo = audios[1];
        portaFechando = audios[0];
    }

    void Update()
    {
        if(jogador.ObterEstado() != EstadoAtual.Escondido)
        {
            portaAbrindo.enabled = false;
            portaFechando.enabled = true;
            colisor.enabled = true;
            // Both branches share velocidade, so a switched target continues from the current
            // motion.
            posicionamento.position = Vector3.SmoothDamp(posicionamento.position, this.transform.position, ref velocidade, tempoSuavizado);

        }
        else
        {
            portaAbrindo.enabled = true;
            portaFechando.enabled = false;
            colisor.enabled = false;
            posicionamento.position = Vector3.SmoothDamp(posicionamento.position, posicaoAlvo, ref velocidade, tempoSuavizado);
        }
        
        
    }
}
