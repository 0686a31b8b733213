/**
 * Функция перемещения объекта
 */
public delegate Vector MoveDelegat(Vector mousePosition);
