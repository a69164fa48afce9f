/*
 * The operations in the order of Variables.eqType.
 */
public enum EquationType {
	Addition, Subtraction, Multiplication, Division, Power, SquareRoot, Percentage, Mix01, Mix02, Mix03
}
