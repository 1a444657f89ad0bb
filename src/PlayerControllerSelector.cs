/*
 * Holds 23 Inspector toggles, one for each control mode listed in the tooltip. Senderis hands the
 * toggles over once and then destroys this object.
 */
using UnityEngine;

public class PlayerControllerSelector : MonoBehaviour
{
    /// <summary>
    /// Array indices 0 to 22 match the numbered modes in this tooltip.
    /// </summary>
    [Tooltip("0 - Click To Shoot \n1 - Reverse Walking \n2 - Hold Click To Freeze PLayer " +
        "\n3 - Click To Charge Jump While Walking \n4 - Click To Jarge Jump While Stationary " +
        "\n5 - Keep Clicking To Move \n6 - Click To Gain A Moving Boost \n7 - Hold Click To Move" +
        " \n8 - Hold Click To Rise Up Platform \n9 - Click To Rise Like Flappy \n10 - Hold Click To Crouch" +
        " \n11 - Click To Roll \n12 - Click To Teleport To Other Door Or Change Spikes " +
        "\n13 - Click To Rise Up/Down Platform (requires isKinematic) " +
        "\n14 - Click to change x direction of platform (requires isKinematic) " +
        "\n15 - Click to change gravity (use physics2d.gravity) " +
        "\n16 - Click to move a square (kinematic) " +
        "\n17 - Click to shoot projectile " +
        "\n18 - Click to stop moving and jump up in place " +
        "\n19 - Click to charge jump (stop moving when charging starts) " +
        "\n20 - Hold click to hide " +
        "\n21 - Trampolines " +
        "\n22 - JumpDirectional")]
    public bool[] controlChooseris = new bool[23];

    /// <summary>
    /// The argument passed in is ignored. The method returns a reference to this component's own
    /// array, not a copy. Unity delays Destroy until the end of the frame, so the return still
    /// completes.
    /// </summary>
    public bool[] Senderis(bool[] choosers)
    {
        choosers = controlChooseris;

        Destroy(this.gameObject);
        return choosers;
    }
}
