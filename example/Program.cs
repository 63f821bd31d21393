/*
 * Runs the game as a text loop. Main starts the scene named by the first argument, or intro when
 * none is given, and uses English when any argument is "en". For each non-blank line of standard
 * input it applies the step with Passo and prints Tela. Passo replaces the whole input state and
 * runs the requested number of 1/60 s frames. Tela lists each active object with the parts of its
 * components it knows how to show.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: builds a scene, reads a step a line from standard input and prints the screen as
/// text after each step.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Cenas.Iniciar(args.Length > 0 ? args[0] : "intro", args.Contains("en"));
        string linha;
        while ((linha = Console.ReadLine()) != null)
        {
            // Blank lines run no frames and print nothing.
            if (linha.Trim().Length > 0)
            {
                Passo(linha);
                Console.Write(Tela());
            }
        }
    }

    // "frames,Button,Axis=value,gamepad": the inputs are held through that many 1/60 s frames.
    public static void Passo(string linha)
    {
        string[] partes = linha.Split(',');
        Input.buttons.Clear();
        Input.axes.Clear();
        Input.joysticks.Clear();
        // For example, "30, Jump, Horizontal=-1, gamepad" holds Jump and Horizontal -1 for 30
        // frames, which is half a second, with a gamepad connected. Every input not on the line is
        // released, because the three collections were just cleared.
        foreach (string parte in partes.Skip(1).Select(p => p.Trim()))
        {
            string[] eixo = parte.Split('=');
            if (parte == "gamepad")
            {
                Input.joysticks.Add("Gamepad");
            }
            else if (eixo.Length == 2)
            {
                // Parsing uses the invariant culture, so a decimal point reads as a point on any
                // machine; a malformed number throws.
                Input.axes[eixo[0]] = float.Parse(eixo[1], CultureInfo.InvariantCulture);
            }
            else
            {
                Input.buttons.Add(parte);
            }
        }
        // Each frame copies the held buttons into the current set. GetButtonDown is therefore true
        // only on the step's first frame, and a button held across two steps does not fire again.
        // A count of zero or less runs no frames, but the screen still prints.
        for (int i = int.Parse(partes[0]); i > 0; i--)
        {
            Host.RunFrame(1f / 60f);
        }
    }

    public static string Tela()
    {
        // Only fase1 has an Estado, so other scenes show "-" as the phase.
        Estado estado = UnityEngine.Object.FindObjectOfType<Estado>();
        StringBuilder tela = new StringBuilder();
        tela.AppendLine($"== {SceneManager.GetActiveScene().name} | {(estado == null ? "-" : estado.ObterEstadoDoJogo().ToString())}");
        foreach (GameObject objeto in Host.Objects.Where(o => o.activeInHierarchy))
        {
            // Components that Parte does not recognise give null and are left out.
            string partes = string.Join("; ", objeto.GetComponents<Component>().Select(Parte).Where(p => p != null));
            if (objeto.transform.forward != Vector3.forward)
            {
                partes += $"{(partes.Length > 0 ? "; " : "")}facing {objeto.transform.forward}";
            }
            // Children show where they are, so that a door's panel or a camera's eye can be followed.
            if (partes.Length > 0 || objeto.transform.parent != null)
            {
                tela.AppendLine($"{objeto.name} {objeto.transform.position}: {partes}");
            }
        }
        return tela.ToString();
    }

    static string Parte(Component parte)
    {
        // The arms are tested in order, and the Collider arm covers both BoxCollider and
        // CharacterController. Keeping a FormattableString defers formatting, so Invariant below
        // prints decimal points in every culture.
        FormattableString texto = parte switch
        {
            TMP_Text t => $"text \"{t.text}\"",
            Image i => $"image {Ligado(i.enabled)} fill {i.fillAmount:0.##} alpha {i.color.a:0.##}",
            AudioSource a => $"sound {Ligado(a.enabled)} {(a.isPlaying ? "playing" : "stopped")} volume {a.volume:0.##}",
            Animator a => $"animator [{string.Join(" ", new[] { "isWalking", "Tired" }.Where(a.GetBool))}]",
            Collider c => $"collider {Ligado(c.enabled)}",
            Inimigo i => $"guard {i.ObterEstadoAtual()}",
            PostProcessVolume v => $"chromatic aberration {(v.profile.TryGetSettings(out ChromaticAberration c) ? c.intensity.value : 0f):0.###}",
            _ => null
        };
        return texto == null ? null : FormattableString.Invariant(texto);
    }

    static string Ligado(bool enabled) => enabled ? "on" : "off";
}
