using System;

namespace LSDynaSolverExtension.FEM
{
    /// <summary>
    /// Enum for the ls dyna cross section types
    /// </summary>
    public enum CrossSectionType
    {
        /// <summary>
        /// I Shape
        /// </summary>
        IShape = 1, // =1

        /// <summary>
        /// Channel
        /// </summary>
        Channel,    // =2

        /// <summary>
        /// L Shape
        /// </summary>
        LShape,     // =3

        /// <summary>
        /// T Shape
        /// </summary>
        TShape,     // =4

        /// <summary>
        /// Tubular Box
        /// </summary>
        TubularBox, // =5

        /// <summary>
        /// Z Shape
        /// </summary>
        ZShape,     // =6

        /// <summary>
        /// Trapezoidal
        /// </summary>
        Trapezoidal,// =7

        /// <summary>
        /// Circular
        /// </summary>
        Circular,   // =8

        /// <summary>
        /// Tubular
        /// </summary>
        Tubular,    // =9

        /// <summary>
        /// I Shape 1
        /// </summary>
        IShape1,    // =10

        /// <summary>
        /// Solid Box
        /// </summary>
        SolidBox,   // =11

        /// <summary>
        /// Cross
        /// </summary>
        Cross,      // =12

        /// <summary>
        /// H Shape
        /// </summary>
        HShape,     // =13

        /// <summary>
        /// T Shape 1
        /// </summary>
        TShape1,    // =14

        /// <summary>
        /// I Shape 2
        /// </summary>
        IShape2,    // =15

        /// <summary>
        /// Channel 1
        /// </summary>
        Channel1,   // =16

        /// <summary>
        /// Channel 2
        /// </summary>
        Channel2,   // =17

        /// <summary>
        /// T Shape 2
        /// </summary>
        TShape2,    // =18

        /// <summary>
        /// Box Shape 1
        /// </summary>
        BoxShape1,  // =19

        /// <summary>
        /// Hexagon
        /// </summary>
        Hexagon,    // =20

        /// <summary>
        /// Hat Shape
        /// </summary>
        HatShape,    // =21

        /// <summary>
        /// Hat Shape 1
        /// </summary>
        HatShape1    // =22
    }
}
