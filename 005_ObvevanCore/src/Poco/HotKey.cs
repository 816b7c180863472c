namespace Obvevan.Core.Poco
{
    /// <summary>
    /// List of available key combinations.
    /// </summary>
    
    public enum Hotkey
    {
        /// <summary>
        /// A
        /// </summary>
        A = 65,
        /// <summary>
        /// B
        /// </summary>
        B = 66,
        /// <summary>
        /// C
        /// </summary>
        C = 67,
        /// <summary>
        /// D
        /// </summary>
        D = 68,
        /// <summary>
        /// E
        /// </summary>
        E = 69,
        /// <summary>
        /// F
        /// </summary>
        F = 70,
        /// <summary>
        /// G
        /// </summary>
        G = 71,
        /// <summary>
        /// H
        /// </summary>
        H = 72,
        /// <summary>
        /// I
        /// </summary>
        I = 73,
        /// <summary>
        /// J
        /// </summary>
        J = 74,
        /// <summary>
        /// K
        /// </summary>
        K = 75,
        /// <summary>
        /// L
        /// </summary>
        L = 76,
        /// <summary>
        /// M
        /// </summary>
        M = 77,
        /// <summary>
        /// N
        /// </summary>
        N = 78,
        /// <summary>
        /// O
        /// </summary>
        O = 79,
        /// <summary>
        /// P
        /// </summary>
        P = 80,
        /// <summary>
        /// Q
        /// </summary>
        Q = 81,
        /// <summary>
        /// R
        /// </summary>
        R = 82,
        /// <summary>
        /// S
        /// </summary>
        S = 83,
        /// <summary>
        /// T
        /// </summary>
        T = 84,
        /// <summary>
        /// U
        /// </summary>
        U = 85,
        /// <summary>
        /// V
        /// </summary>
        V = 86,
        /// <summary>
        /// W
        /// </summary>
        W = 87,
        /// <summary>
        /// X
        /// </summary>
        X = 88,
        /// <summary>
        /// Y
        /// </summary>
        Y = 89,
        /// <summary>
        /// Z
        /// </summary>
        Z = 90,
        /// <summary>
        /// F1
        /// </summary>
        F1 = 112,
        /// <summary>
        /// F2
        /// </summary>
        F2 = 113,
        /// <summary>
        /// F3
        /// </summary>
        F3 = 114,
        /// <summary>
        /// F4
        /// </summary>
        F4 = 115,
        /// <summary>
        /// F5
        /// </summary>
        F5 = 116,
        /// <summary>
        /// F6
        /// </summary>
        F6 = 117,
        /// <summary>
        /// F7
        /// </summary>
        F7 = 118,
        /// <summary>
        /// F8
        /// </summary>
        F8 = 119,
        /// <summary>
        /// F9
        /// </summary>
        F9 = 120,
        /// <summary>
        /// F10
        /// </summary>
        F10 = 121,
        /// <summary>
        /// F11
        /// </summary>
        F11 = 122,
        /// <summary>
        /// F12
        /// </summary>
        F12 = 123


    }

    /// <summary>
    /// Special keys for key combinations.
    /// </summary>
    
    public enum HotkeySys
    {
        /// <summary>
        /// Alt
        /// </summary>
        Alt = 1,
        /// <summary>
        /// Ctrl
        /// </summary>
        Ctrl = 2,
        /// <summary>
        /// Win
        /// </summary>
        Win = 8

    }
}
