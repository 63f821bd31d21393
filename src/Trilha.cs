/*
 * Enables the second music track while the player is seen or sought, mutes it in cutscenes, and
 * turns off the first two tracks on game over or success.
 */
using UnityEngine;

public class Trilha : MonoBehaviour
{
    AudioSource [] audios;
    AudioSource musica1, musica2, musica3;
    Jogador jogador;
    Estado estado;
    
    void Start()
    {
        jogador = FindObjectOfType<Jogador>();
        estado = FindObjectOfType<Estado>();
        audios = GetComponents<AudioSource>();
        musica1 = audios[0];
        musica2 = audios[1];
        musica3 = audios[2];
    }

    // Update is called once per frame
    void Update()
    {
        // During Iniciando, musica2 keeps its previous state; the later checks run after this one
        // and override it.
        if(estado.ObterEstadoDoJogo() != EstadoDoJogo.Iniciando)
            musica2.enabled = jogador.ObterEstado() != EstadoAtual.Escondido;

        if(estado.ObterEstadoDoJogo() == EstadoDoJogo.Cena)
            musica2.enabled = false;

        // Game over and success both mute musica1 and musica2.
        if(estado.ObterEstadoDoJogo() == EstadoDoJogo.FimDeJogo)
        {
            musica1.enabled = false;
            musica2.enabled = false;
        }

        if(estado.ObterEstadoDoJogo() == EstadoDoJogo.Sucesso)
        {
            musica1.enabled = false;
            musica2.enabled = false;
        }


    }
}
