/**
 * Функция дективации объекта в последовательность векторов для
 * его визуализации
 */
public delegate Vector[] GetStandardPointsDelegat(ref Vector[][] parameters, GetObjectType[] types);
