/*
 * Shop delivery choice: name, price, working-day range and a message.
 */
using I2.Loc;

public class DeliveryOption
{
	public LocalizedString m_name;
	public int m_cost;
	public int m_minWorkingDays;
	public int m_maxWorkingDays;
	public LocalizedString m_message;
}
