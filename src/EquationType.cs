/*
 * The operations in the order of Variables.eqType; LevelSetup's other names stand for the member
 * whose operators they name.
 */
public enum EquationType {
	Addition, Subtraction, Multiplication, Division, Power, SquareRoot, Percentage, Mix01, Mix02, Mix03,
	Plus = Addition, Plus2 = Addition, Minus = Subtraction, MultiplyB = Multiplication, MultiplyDivision = Division,
	PlusMinus = Mix01, Mix002 = Mix01, Mix012 = Mix02, Mix0123 = Mix02
}
