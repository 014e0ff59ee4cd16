-- For the example against the stand-ins: the guard and the checkpoints that the cards of
-- stubs/st2000/records.txt belong to (load into a fresh stubs/sqlserver/start database).
INSERT INTO Guard (GuardID, Name, Family) VALUES (1, 'Reza', 'Karimi');
INSERT INTO Location (ID, Name, Node, Active, Flag) VALUES
  ('10450001', 'Main gate', 1, 1, 0), ('10450002', 'Store', 2, 1, 0), ('10450003', 'Car park', 3, 1, 0);
INSERT INTO rules (GuardID, CardID, SDate, EDate) VALUES
  (1, '10450001', '1405/01/01', '1405/12/29'), (1, '10450002', '1405/01/01', '1405/12/29'),
  (1, '10450003', '1405/01/01', '1405/12/29');
