/*
 * Drives the on-screen stick frame by frame with the mouse: a press at its centre, a drag 40
 * pixels right and up, then a release. Each case checks which axes the stick's mode lets through.
 */
using UnityEngine;
using Xunit;

public class JoystickTeste : Jogo
{
    [Theory]
    [InlineData(JoystickMode.AllAxis, true, true)]
    [InlineData(JoystickMode.Horizontal, true, false)]
    [InlineData(JoystickMode.Vertical, false, true)]
    public void ArrastarOBastaoSoMoveOsEixosDoModo(JoystickMode modo, bool horizontal, bool vertical)
    {
        Executar("tap Novo Jogo");
        Executar("wait 2");
        Joystick bastao = BancoDados.thisPrefab.GetComponent<BancoDados>().Controle[0].GetComponent<Joystick>();
        bastao.joystickMode = modo;
        Vector3 centro = bastao.background.position;
        Input.mousePosition = centro;
        // The press and the move go in separate frames, so the stick sees the touch at its centre
        // before it sees the offset.
        Input.Press(KeyCode.Mouse0);
        EngineLoop.Frame();
        Input.mousePosition = centro + new Vector3(40, 40, 0);
        EngineLoop.Frame();
        Assert.Equal(horizontal, bastao.Horizontal > 0);
        Assert.Equal(vertical, bastao.Vertical > 0);
        Input.Release(KeyCode.Mouse0);
        EngineLoop.Frame();
        // Whatever the mode, releasing the button must bring the horizontal axis back to zero.
        Assert.Equal(0, bastao.Horizontal);
    }
}
